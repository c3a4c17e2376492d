/*
 * Every call adds a brand-new AudioSource component to this object and returns it.
 */
using UnityEngine;

namespace Common
{
    public class AudioSourcesHolder : MonoBehaviour, IAudioSourcesHolder
    {
        public AudioSource GetAudioSource()
        {
            return gameObject.AddComponent<AudioSource>();
        }
    }
}
