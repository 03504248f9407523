namespace EvnoTra
{
    // Game-wide state; the player's energy starts full.
    public static class GameManager
    {
        public static State CurrentState;
        public static double MaxEnergy = 100;
        public static double CurrentEnergy = 100;
        public static double EnergyRefreshRate = 1;
        public static int CurrentlyChosenWork;
        public static double EPS;

        // The rate that GameUpdateManager.UpdateEnergy applies now: the drain while a job runs,
        // else the refill, none when full.
        public static void CalculateEPS()
        {
            EPS = WorkManager.Instance.IsWorking()
                ? -UpgradesManager.Instance.ApplyUpgrade((WorkManager.Instance.CurrentWork.ID + 1) * EnergyRefreshRate * 10, Upgrade.WorkEnergyDrain)
                : CurrentEnergy < MaxEnergy ? UpgradesManager.Instance.ApplyUpgrade(EnergyRefreshRate, Upgrade.ResourceBGain) : 0;
        }
    }
}
