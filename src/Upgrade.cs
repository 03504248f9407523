/*
 * Selects which UpgradesManager multiplier ApplyUpgrade uses.
 */
namespace EvnoTra
{
    public enum Upgrade
    {
        WorkEnergyDrain,
        ResourceBGain
    }
}
