/*
 * Loads the scene named "Main" as soon as this object starts.
 */
namespace EvnoTra
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class GameStartManager : MonoBehaviour
    {

        void Start()
        {
            SceneManager.LoadScene("Main");
        }
    }
}
