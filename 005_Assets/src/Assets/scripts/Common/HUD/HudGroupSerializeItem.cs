/*
 * Inspector-serialized entry that pairs a HUD group type with a game object and a group component,
 * and exposes the type and the component read-only.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Common.HUD
{
    [Serializable]
    public class HudGroupSerializeItem 
    {
        [SerializeField]
        private HudGroupTypes _type;
        [SerializeField]
        private GameObject _gameObject;
        [SerializeField]
        private HudGroupComponent _hudGroupComponent;

        public HudGroupTypes Type
        {
            get { return _type; }
        }

        public HudGroupComponent GroupComponent
        {
            get { return _hudGroupComponent; }
        }

    }
}
