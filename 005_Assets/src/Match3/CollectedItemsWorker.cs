/*
 * Worker that, when started, adds a fixed count of one item type to the level manager's collected
 * items and then finishes.
 */
using System.Collections;
using Common;
namespace Match3
{
    public sealed class CollectedItemsWorker: Worker
    {
        public CollectedItemsWorker(int count, ItemType item, IMatch3LevelManager levelManager)
        {
            _levelManager = levelManager;
            _item = item;
            _count = count;
        }

        #region Private

        private IMatch3LevelManager _levelManager;

        private int _count;
        private ItemType _item;

        private IItemsConfig _itemsConfig;
        
        private IEffectsManager _effectsManager;

        #endregion
        
        #region Public

        /// <summary>
        /// OnEndWork runs before the coroutine yields, so completion is signalled during the first
        /// MoveNext.
        /// </summary>
        public override IEnumerator Start()
        {
            _levelManager.CollectItems(_item, _count);
            OnEndWork();
            yield break;
        }

        #endregion
    }
}
