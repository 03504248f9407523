/*
 * Keeps the total seconds played, raised through AddTime and written out by SaveGameData.
 */
namespace EvnoTra
{
    public class QuestDataManager : Singleton<QuestDataManager>
    {
        //seconds played in all
        public float PlayedTime;

        public void AddTime(float seconds)
        {
            PlayedTime += seconds;
        }
    }
}
