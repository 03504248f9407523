/*
 * Panel kinds that GetPanelType reports; Works is the only one.
 */
namespace EvnoTra
{
    public enum PanelType
    {
        Works
    }
}
