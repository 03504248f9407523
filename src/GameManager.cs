namespace EvnoTra
{
    // Game-wide state; ResourceB is the player's energy, which starts full.
    public static class GameManager
    {
        public static State CurrentState;
        public static double MaxResourceB = 100;
        public static double CurrentResourceB = 100;
        public static double ResourceBRefreshRate = 1;
        public static int CurrentlyChosenWork;
        public static double EPS;

        // The rate that GameUpdateManager.UpdateEnergy applies now: the drain while a job runs,
        // else the refill, none when full.
        public static void CalculateEPS()
        {
            EPS = WorkManager.Instance.IsWorking()
                ? -UpgradesManager.Instance.ApplyUpgrade((WorkManager.Instance.CurrentWork.ID + 1) * ResourceBRefreshRate * 10, Upgrade.WorkEnergyDrain)
                : CurrentResourceB < MaxResourceB ? UpgradesManager.Instance.ApplyUpgrade(ResourceBRefreshRate, Upgrade.ResourceBGain) : 0;
        }
    }
}
