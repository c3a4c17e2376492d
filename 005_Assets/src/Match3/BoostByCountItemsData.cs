/*
 * Stores an item type and a count and round-trips both through a repository, writing the type as
 * its enum name.
 */
using System;
using Assets.scripts.Common;
using UnityEngine;

namespace Match3
{
    [System.Serializable]
    public sealed class BoostByCountItemsData : ISerializableToRepository
    {
        [SerializeField] public ItemType itemType;
        [SerializeField] public int count = 0;
        
        public void Initialize()
        {
        }
        
        public void Serialize(Match3Museum.IDataRepository repo)
        {
            repo.PutEnumAsString<ItemType>("itemType", itemType);
            repo.Put("count", count);
        }

        public bool DeSerialize(Match3Museum.IDataRepository dic)
        {
            // Missing keys fall back to ItemType.undefined and 0, and the method reports success
            // in either case.
            itemType = dic.GetEnum<ItemType>("itemType" , ItemType.undefined );
            count = dic.Get("count" , 0);

            return true;
        }
    }
}
