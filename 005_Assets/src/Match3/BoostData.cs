/*
 * Serializable pairing of an item type with an integer reward.
 */
using System;
using UnityEngine;

namespace Match3
{
    [Serializable]
    public class BoostData
    {
        [SerializeField]
        public ItemType item;
        [SerializeField]
        public int reward;
    }
}
