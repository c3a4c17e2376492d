/*
 * Inspector-serialized level-end setup: a name, target and obstacle item lists with hit points,
 * and a flag that counts equality by objective type. The lists are created empty, so they are not
 * null on new instances. The getters return the live lists, and changes made to them persist.
 */
using System;
using System.Collections.Generic;
using Match3;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class LevelEndCellsItemId
    {
        [SerializeField]
        private string _name;
        
        [SerializeField]
        private bool _isCountEqualityByObjectiveTypes;
        
        [SerializeField]
        private List<ItemIdWithHp> _targets = new List<ItemIdWithHp>();

        [SerializeField]
        private List<ItemIdWithHp> _obstacles = new List<ItemIdWithHp>();
        
        public List<ItemIdWithHp> Targets => _targets;
        public string Name => _name;
        public List<ItemIdWithHp> Obstacles => _obstacles;
        public bool IsCountEqualityByObjectiveTypes => _isCountEqualityByObjectiveTypes;   
    }

    [Serializable]
    public class ItemIdWithHp
    {
        [SerializeField]
        private ItemType _itemType;
        
        [SerializeField]
        private int _hp;

        public ItemType ItemType => _itemType;

        public int Hp => _hp;
    }
}
