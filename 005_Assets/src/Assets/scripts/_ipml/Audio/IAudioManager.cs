/*
 * Channel playback that returns the source used, plus effects played by name or by clip.
 */
using Assets.scripts._ipml.Audio;
using UnityEngine;

namespace Common
{
    public interface IAudioManager
    {
        IAudioSorceWrapper Play(AudioChannelTypes channel, string clipName, bool loop);

        void PlayFx(string clipName);

        void PlayFx(AudioClip clip);
    }
}
