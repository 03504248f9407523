namespace EvnoTra
{
    using UnityEngine;

    // The scene's one T, found on first use and found again once that object is destroyed.
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<T>();
                return instance;
            }
        }
    }
}
