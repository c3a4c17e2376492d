/*
 * Keeps the interactive-object entries in a Unity asset and looks one up by the object's name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The interactive objects of the museum and their improvements.
    /// </summary>
    public class InteractivesConfig : ScriptableObject, IInteractivesConfig
    {
        [SerializeField]
        private List<InteractiveData> _interactives;

        public List<InteractiveData> AllData => _interactives;

        public InteractiveData GetDataByName(InteractiveObjectsNames name)
        {
            // The first match wins, so any later entry with the same name is ignored; null when no
            // entry has the name.
            return _interactives.FirstOrDefault(t => t.nameInteractive == name);
        }
    }
}
