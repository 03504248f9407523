/*
 * Drives the running game in two ways. Every frame it adjusts energy. A coroutine ticks every
 * UIUpdateFrequency seconds to recompute EPS, refresh the UI, advance quest and multiplier timers,
 * and autosave. The tick work only runs while GameManager.CurrentState is Running.
 */
namespace EvnoTra
{
    using System.Collections;
    using UnityEngine;

    public class GameUpdateManager : Singleton<GameUpdateManager>
    {
        //UI update rate in seconds
        private float UIUpdateFrequency = 0.25f;

        /// <summary>
        /// Counts coroutine ticks between saves. The save runs every 20 ticks, which at 0.25 s per
        /// tick is about every 5 seconds.
        /// </summary>
        private int AutoSaveTick = 0;

        /// <summary>
        /// StartCoroutine runs GameUpdate up to its first yield right away, before the state is set
        /// below. That first pass therefore does work only if the state was already Running.
        /// </summary>
        private void Start()
        {
            StartCoroutine(GameUpdate());
            GameManager.CurrentState = State.Running;
        }

        private void Update()
        {
            UpdateEnergy();
        }


        private void UpdateEnergy()
        {
            if (WorkManager.Instance.IsWorking())
            {
                // The drain grows with the current work's ID plus one, times 10. For example, ID
                // 0, a refresh rate of 1 and a frame of 0.02 s give a base drain of 0.2 before the
                // upgrade is applied. Energy is then floored at 0.
                GameManager.CurrentEnergy -= UpgradesManager.Instance.ApplyUpgrade(((WorkManager.Instance.CurrentWork.ID + 1) * GameManager.EnergyRefreshRate) * Time.deltaTime * 10, Upgrade.WorkEnergyDrain);
                if (GameManager.CurrentEnergy < 0)
                    GameManager.CurrentEnergy = 0;
            }
            else
            {
                if (GameManager.CurrentEnergy < GameManager.MaxEnergy)
                {
                    // Energy regenerates only while no work is active and is capped at MaxEnergy.
                    GameManager.CurrentEnergy += UpgradesManager.Instance.ApplyUpgrade(GameManager.EnergyRefreshRate * Time.deltaTime, Upgrade.ResourceBGain);

                    if (GameManager.CurrentEnergy > GameManager.MaxEnergy)
                        GameManager.CurrentEnergy = GameManager.MaxEnergy;
                }
            }
        }

        private IEnumerator GameUpdate()
        {


            while (true)
            {
                if (GameManager.CurrentState == State.Running)
                {
                    AutoSaveTick++;
                    GameManager.CalculateEPS();                    
                    UIManager.Instance.UpdateUI();
                    // Quest time advances by the nominal interval, not by the measured time
                    // between ticks.
                    QuestDataManager.Instance.AddTime(UIUpdateFrequency);
                    UIMultiplierPanel.Instance.UpdateTimer();

                    if (AutoSaveTick >= 20)
                    {
                        AutoSaveTick = 0;
                        SaveGameData.SaveJson();
                    }
                }

                yield return new WaitForSeconds(UIUpdateFrequency);
            }
        }
    }
}
