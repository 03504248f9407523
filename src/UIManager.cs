/*
 * Writes energy as current over maximum, plus its per-second rate, then refreshes every panel
 * under the canvas. Start gathers the panels, so UpdateUI must not run before Start.
 */
namespace EvnoTra
{
    using UnityEngine.UI;

    public class UIManager : Singleton<UIManager>
    {
        public Text EnergyText;
        public Text EPSText;

        private IUIPanel[] panels;

        // Initializes every panel among the children, closed ones too.
        private void Start()
        {
            panels = GetComponentsInChildren<IUIPanel>(true);
            foreach (IUIPanel panel in panels)
            {
                panel.InitializePanel();
            }
        }

        public void UpdateUI()
        {
            // The "0" format rounds, so 87.5 shows as "88"; the rate keeps one decimal, as in
            // "-10.0 /s".
            EnergyText.text = GameManager.CurrentEnergy.ToString("0") + " / " + GameManager.MaxEnergy.ToString("0");
            EPSText.text = GameManager.EPS.ToString("0.0") + " /s";
            foreach (IUIPanel panel in panels)
            {
                panel.UpdatePanel();
            }
        }
    }
}
