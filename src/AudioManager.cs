/*
 * Plays NextWorkClip once through Source, so both must be set before PlayNextWork runs.
 */
namespace EvnoTra
{
    using UnityEngine;

    public class AudioManager : Singleton<AudioManager>
    {
        public AudioSource Source;
        public AudioClip NextWorkClip;

        public void PlayNextWork()
        {
            Source.PlayOneShot(NextWorkClip);
        }
    }
}
