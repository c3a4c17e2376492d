/*
 * Builds a lookup of bomb boost entries keyed by item type from the asset's serialized list.
 * Initialize must run before GetData, because the dictionary starts empty and is not serialized.
 * GetData returns null for a type with no entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public sealed class BombBoostsConfig : ScriptableObject, IBombBoostsConfig
    {
        [SerializeField] private List< BombBoostData > data = new List< BombBoostData >();
        private Dictionary< ItemType , BombBoostData > _dicData = new Dictionary< ItemType , BombBoostData >();

        public void Initialize()
        {
            // Clearing first lets Initialize run again without keeping stale entries.
            _dicData.Clear();
            for ( int i = 0; i < data.Count; ++i )
            {
                BombBoostData tmp = data[ i ] as BombBoostData;

                if ( !_dicData.ContainsKey( tmp.type ) )
                {
                    _dicData[ tmp.type ] = tmp;
                }
                else
                {
                    // A second list entry with an already-seen type stops initialization with an
                    // exception whose message carries the type and that entry's index. Entries
                    // added before it stay in the dictionary.
                    throw new UnityException( "_dicData.ContainsKey( tmp.type )" + tmp.type + " " + i );
                }
            }
        }

        public BombBoostData GetData( ItemType tp )
        {
            if ( _dicData.ContainsKey( tp ) )
            {
                return _dicData[ tp ];
            }

            return null;
        }
    }
}
