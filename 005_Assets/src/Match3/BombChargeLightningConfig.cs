/*
 * Maps item types to a fraction built from integer percentages set in the Inspector. Initialize
 * fills the lookup. GetPercentByItemType returns 0 for a type with no entry, or when Initialize
 * has not run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    [Serializable]
    public class BombChargeLightningConfigData
    {
        public ItemType itemType;
        public int percent;
    }

    public class BombChargeLightningConfig : ScriptableObject, IBombChargeLightningConfig
    {
        [SerializeField] private List< BombChargeLightningConfigData > _data = new List< BombChargeLightningConfigData >();
        private Dictionary< ItemType , float > _dic = new Dictionary< ItemType , float >();

        public void Initialize()
        {
            for ( int i = 0; i < _data.Count; ++i )
            {
                BombChargeLightningConfigData it = _data[ i ];
                // Dividing by 100f keeps the fraction, so 25 becomes 0.25. A later entry with the
                // same item type overwrites an earlier one.
                float p = it.percent / 100f;
                _dic[ it.itemType ] = p;
            }
        }

        public float GetPercentByItemType( ItemType item )
        {
            if ( _dic.ContainsKey( item ) )
            {
                return _dic[ item ];
            }

            return 0;
        }
    }
}
