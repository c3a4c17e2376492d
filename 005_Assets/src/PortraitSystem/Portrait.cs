using System;
using UnityEngine;

namespace PortraitSystem
{
    /// <summary>
    /// A character's portrait for the story's dialogs, found by its name.
    /// </summary>
    [Serializable]
    public class Portrait
    {
        [SerializeField]
        private string _name = string.Empty;

        public string Name => _name;
    }
}
