namespace EvnoTra
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIMultiplierPanel : Singleton<UIMultiplierPanel>
    {
        //seconds left of the current multiplier
        public float MultiplierTime;
        public Text TimerText;

        private float lastUpdate;

        private void Awake()
        {
            lastUpdate = Time.time;
        }

        // Counts down by the time since the previous call and shows minutes:seconds, empty at zero.
        public void UpdateTimer()
        {
            MultiplierTime = System.Math.Max(0, MultiplierTime - (Time.time - lastUpdate));
            lastUpdate = Time.time;
            TimerText.text = MultiplierTime > 0 ? (int)MultiplierTime / 60 + ":" + ((int)MultiplierTime % 60).ToString("00") : "";
        }
    }
}
