/*
 * Supplies the item for a cell straight from the level configuration. A lock makes every request
 * return undefined until it is unlocked.
 */
using UnityEngine;

namespace Match3
{
    public class SpawnStrategyConfig : ISpawnStrategy
    {
        private bool _lockSpawn;
        private readonly ILevelConfig _levelConfig;

        public SpawnStrategyConfig(ILevelConfig levelConfig)
        {
            _levelConfig = levelConfig;
        }

        public ItemType GetItem(int x, int y, bool fromSpawn)
        {
            // While locked, GetItem skips the config entirely, and CanSpawn reports the inverse of
            // this flag.
            if (_lockSpawn)
            {
                return ItemType.undefined;
            }
            return _levelConfig.GetItem(x, y);
        }

        public ItemType GetItem(Vector2Int indices, bool fromSpawn)
        {
            return GetItem(indices.x, indices.y, fromSpawn);
        }

        public void LockSpawn()
        {
            _lockSpawn = true;
        }

        public void UnlockSpawn()
        {
            _lockSpawn = false;
        }

        public bool CanSpawn()
        {
            return _lockSpawn == false;
        }
    }
}
