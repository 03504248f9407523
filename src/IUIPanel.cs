/*
 * What UIManager calls on each panel: initialize once in Start, update on each UpdateUI.
 */
namespace EvnoTra
{
    public interface IUIPanel
    {
        PanelType GetPanelType();

        void InitializePanel();

        void UpdatePanel();

        void OpenPanel();

        void ClosePanel();
    }
}
