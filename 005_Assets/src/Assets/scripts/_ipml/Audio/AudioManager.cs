/*
 * All audio sources are components on one GameObject created with the manager. Play adds a source
 * the first time a channel is used and reuses it after that, so a new clip on a channel stops the
 * one playing. All effects share one source, so each PlayFx cuts off the previous effect. Clips
 * are loaded by Resources path on every call.
 */
using System.Collections.Generic;
using Assets.scripts._ipml.Audio;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Plays clips from Resources: one source per channel, where a new clip replaces the playing
    /// one, and one source for effects.
    /// </summary>
    public class AudioManager : IAudioManager
    {
        private readonly GameObject _gameObject = new GameObject("AudioManager");
        private readonly Dictionary<AudioChannelTypes, IAudioSorceWrapper> _channels = new Dictionary<AudioChannelTypes, IAudioSorceWrapper>();
        private IAudioSorceWrapper _fxSource;

        public IAudioSorceWrapper Play(AudioChannelTypes channel, string clipName, bool loop)
        {
            IAudioSorceWrapper source;
            if (!_channels.TryGetValue(channel, out source))
            {
                // On a channel's first use, its source is created and kept in the dictionary for
                // later calls.
                source = new AudioSorceWrapper(_gameObject.AddComponent<AudioSource>());
                _channels[channel] = source;
            }
            Play(source, Resources.Load<AudioClip>(clipName), loop);
            return source;
        }

        public void PlayFx(string clipName)
        {
            PlayFx(Resources.Load<AudioClip>(clipName));
        }

        public void PlayFx(AudioClip clip)
        {
            if (_fxSource == null)
            {
                _fxSource = new AudioSorceWrapper(_gameObject.AddComponent<AudioSource>());
            }
            Play(_fxSource, clip, false);
        }

        /// <summary>
        /// Stop comes first, so the new clip and loop flag are applied to a stopped source before
        /// it starts.
        /// </summary>
        private static void Play(IAudioSorceWrapper source, AudioClip clip, bool loop)
        {
            source.Stop();
            source.SetClip(clip);
            source.SetLoop(loop);
            source.Play();
        }
    }
}
