/*
 * Scales a value by the drain multiplier for WorkEnergyDrain, else by the gain multiplier; both
 * start at 1.
 */
namespace EvnoTra
{
    public class UpgradesManager : Singleton<UpgradesManager>
    {
        public double WorkEnergyDrainMultiplier = 1;
        public double ResourceBGainMultiplier = 1;

        public double ApplyUpgrade(double value, Upgrade upgrade)
        {
            return value * (upgrade == Upgrade.WorkEnergyDrain ? WorkEnergyDrainMultiplier : ResourceBGainMultiplier);
        }
    }
}
