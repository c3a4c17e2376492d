/*
 * ScriptableObject config that maps string IDs entered in the inspector to GameObjects for lookup
 * through IPreloadedResourcesConfig.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class PreloadedResourceInfo
    {
        #region Properties
        public string ID
        {
            get
            {
                return _id;
            }
        }

        public GameObject GameObject
        {
            get
            {
                return _gameObject;
            }
        }
        #endregion Properties


        #region Methods:Serialize Fields
        [SerializeField]
        private string _id;

        [SerializeField]
        private GameObject _gameObject;
        #endregion Serialize Fields
    }

    /// <summary>
    /// Keeps entries as a plain list, so each lookup is a linear scan rather than a dictionary hit.
    /// </summary>
    public class PreloadedResourcesConfig : ScriptableObject, IPreloadedResourcesConfig
    {
        #region Methods:Serialize Fields
        [SerializeField]
        private List<PreloadedResourceInfo> _resources = new List<PreloadedResourceInfo>();
        #endregion Serialize Fields


        #region Methods:Public
        public GameObject GetResource( string id )
        {
            // Exists and First each scan the list; with duplicate IDs the first match wins, and an
            // unknown ID returns null.
            if( _resources.Exists( i => i.ID == id ) )
            {
                return _resources.First(i => i.ID == id).GameObject;
            }

            return null;
        }
        #endregion Methods:Public
    }
}
