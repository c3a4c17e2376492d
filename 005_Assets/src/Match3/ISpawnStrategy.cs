/*
 * Declares the choice of an item type for a cell, with a spawn flag.
 */
using UnityEngine;

namespace Match3
{
    public interface ISpawnStrategy
    {
        ItemType GetItem(Vector2Int indices, bool fromSpawn);
    }
}
