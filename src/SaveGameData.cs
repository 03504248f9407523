/*
 * Copies energy, the chosen work, played time and each workplace's unlock flag and current timer
 * into a new SaveGameData. It then writes that as JSON to save.json under persistentDataPath,
 * replacing any earlier file. The two arrays follow WorkplacesData order, one entry per workplace.
 */
namespace EvnoTra
{
    using System.IO;
    using System.Linq;
    using UnityEngine;

    // What save.json holds.
    public class SaveGameData
    {
        public double CurrentResourceB;
        public int CurrentlyChosenWork;
        public float PlayedTime;
        public bool[] Unlocked;
        public float[] CurrentTimer;

        public static void SaveJson()
        {
            FactoryData[] works = WorkManager.Instance.WorkplacesData;
            SaveGameData data = new SaveGameData
            {
                CurrentResourceB = GameManager.CurrentEnergy,
                CurrentlyChosenWork = GameManager.CurrentlyChosenWork,
                PlayedTime = QuestDataManager.Instance.PlayedTime,
                Unlocked = works.Select(work => work.Unlocked).ToArray(),
                CurrentTimer = works.Select(work => work.CurrentTimer).ToArray()
            };
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "save.json"), JsonUtility.ToJson(data));
        }
    }
}
