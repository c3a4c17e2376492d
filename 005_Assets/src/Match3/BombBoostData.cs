/*
 * Declares Inspector-editable bomb boost settings: an item type plus groups of board cell indices,
 * each group with its own damage amount. Serialize writes a summary to a repository: the type name
 * and the summed damage of all groups.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common;

namespace Match3
{
    [System.Serializable]
    public sealed class DamageData
    {
        [UnityEngine.SerializeField] public List< UnityEngine.Vector2Int > indices = new List< UnityEngine.Vector2Int >();
        public float damage = 1;
    }

    [System.Serializable]
    public sealed class BombBoostData : ISerializableToRepository
    {
        [UnityEngine.SerializeField] public ItemType type;
        [UnityEngine.SerializeField] public List< DamageData > damageData = new List< DamageData >();

        public void Initialize()
        {
            
        }

        public void Serialize(Match3Museum.IDataRepository rep)
        {
            rep.Put( "type" , type.ToString() );
            // Adds each group's damage into one total; for example, groups with damage 1 and 2.5
            // give 3.5, and an empty list gives 0.
            float damage = 0;
            damageData.ForEach( d => damage += d.damage );
            rep.Put( "damage" , damage.ToString() );
        }

        public bool DeSerialize(Match3Museum.IDataRepository dic)
        {
            return true;
        }
    }
    
}
