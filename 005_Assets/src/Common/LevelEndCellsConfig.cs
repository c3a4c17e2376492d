/*
 * ScriptableObject asset whose Items returns the serialized list itself, so edits through Items
 * change the asset's list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class LevelEndCellsConfig : ScriptableObject, ILevelEndCellsConfig
    {
        [SerializeField] private List<LevelEndCellsItemId> _itemIds = new List<LevelEndCellsItemId>();

        public List<LevelEndCellsItemId> Items => _itemIds;
    }
}
