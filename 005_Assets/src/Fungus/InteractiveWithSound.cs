/*
 * Serializable pairing of an interactive object name with a flag that mutes its sound.
 */
using System;
using UnityEngine;

namespace Fungus
{
    [Serializable]
    public class InteractiveWithSound
    {
	    [SerializeField]
	    public InteractiveObjectsNames Name;
	    [SerializeField]
	    public bool MuteSound;
    }
}
