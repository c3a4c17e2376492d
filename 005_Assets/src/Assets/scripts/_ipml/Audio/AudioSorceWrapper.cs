/*
 * Wraps a Unity AudioSource behind IAudioSorceWrapper so callers can set loop, clip and volume,
 * check whether it is playing, and start or stop it. Each member forwards straight to the wrapped
 * source and keeps no state of its own.
 */
using UnityEngine;

namespace Assets.scripts._ipml.Audio
{
    public class AudioSorceWrapper : IAudioSorceWrapper
    {
        private readonly AudioSource _audioSource;

        public AudioSorceWrapper(AudioSource audioSource)
        {
            _audioSource = audioSource;
        }

        public void SetLoop(bool loop)
        {
            _audioSource.loop = loop;
        }

        public void SetClip(AudioClip clip)
        {
            _audioSource.clip = clip;
        }

        public void SetVolume(float volume)
        {
            _audioSource.volume = volume;
        }

        public bool IsPlaying => _audioSource.isPlaying;

        public void Play()
        {
            _audioSource.Play();
        }

        public void Stop()
        {
            _audioSource.Stop();
        }
    }
}
