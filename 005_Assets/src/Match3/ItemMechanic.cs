/*
 * Pairs an item mechanic behaviour with an integer parameter, both set in the Inspector, and
 * round-trips them through a repository.
 */
using System;
using Assets.scripts.Common;
using UnityEngine;

namespace Match3
{
    [System.Serializable]
    public class ItemMechanic : ISerializableToRepository
    {
        [SerializeField] private ItemMechanicBehaviour _behaviour;

        [SerializeField] private int _customParam = 0;
        
        public ItemMechanicBehaviour Behaviour { get { return _behaviour; } }

        public int CustomParam { get { return _customParam; } }

        public  bool Draw()
        {
            bool re = false;

            return re;
        }

        public void Serialize(Match3Museum.IDataRepository repo)
        {
            // The behaviour is written as its int value and read back through GetEnum.
            // BoostByCountItemsData, by contrast, writes its enum as a name.
            repo.PutEnumAsInt<ItemMechanicBehaviour>("behaviour", _behaviour);
            repo.Put("customParam", _customParam);
        }

        public bool DeSerialize(Match3Museum.IDataRepository dic)
        {
            // Missing keys fall back to ItemMechanicBehaviour.Undefined and 0.
            _behaviour = dic.GetEnum< ItemMechanicBehaviour >("behaviour" , ItemMechanicBehaviour.Undefined);
            _customParam = dic.Get("customParam" , 0);
            return true;
        }
    }
}
