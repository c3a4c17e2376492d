using System;
using UnityEngine;

namespace Assets.scripts.Common.Gallery
{
    /// <summary>
    /// An interactive object on a floor, with the sound played when a task switches it.
    /// </summary>
    [Serializable]
    public class FloorInteractiveData
    {
        public int Floor;
        public string InteractiveId;
        public AudioClip AudioClip;
    }
}
