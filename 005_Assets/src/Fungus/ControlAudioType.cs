/*
 * Audio actions: play once or in a loop, pause or stop a loop, or change volume.
 */
using UnityEngine;

namespace Fungus
{
    public enum ControlAudioType
    {
        PlayOnce,
        PlayLoop,
        PauseLoop,
        StopLoop,
        ChangeVolume
    }
}
