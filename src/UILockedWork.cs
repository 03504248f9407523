namespace EvnoTra
{
    using UnityEngine;

    // Overlay over a workplace's page, shown while the workplace is locked.
    public class UILockedWork : MonoBehaviour
    {
        private FactoryData JobData;

        public void Initialize(FactoryData data)
        {
            JobData = data;
        }

        public void UpdateLockedPanel()
        {
            gameObject.SetActive(!JobData.Unlocked);
        }
    }
}
