/*
 * Tracks the two items of a swap. MoveStart counts started moves, capped at two. Each MoveFinish
 * records the item and its slot. When the count drops back to zero, both records are combined into
 * one MoveData. ItemMoveDone and then AllItemMoveDone are raised. ItemStartMove is not raised here
 * because MoveStart does not call the base.
 */
namespace Match3
{
    using System.Collections.Generic;
    using Common;

    public class ItemMoveData
    {
        public IItem item;
        public int indexSlot;
    }

    public class ItemsSwapBehaviour : ItemMoveBehaviour
    {
        public ItemsSwapBehaviour(ICommonLevelConfig commonConfig)
        {
            _commonConfig = commonConfig;
        }

        public override float Speed
        {
            get { return _commonConfig.SwapItemSpeed; }
        }

        public override void MoveStart(IItem item)
        {
            _count++;

            // Because of the cap, extra MoveStart calls beyond two do not raise the number of
            // finishes needed.
            if (_count > 2)
                _count = 2;
        }

        public override void MoveFinish(IItem item1, int indexSlot1)
        {
            _count--;
            _data.Add(new ItemMoveData() { item = item1, indexSlot = indexSlot1 });

            // This relies on two recorded moves being present. For example, two starts give a
            // count of 2. The first finish leaves 1, and the second leaves 0 and pairs data[0]
            // with data[1].
            if (_count == 0)
            {
                var data1 = _data[0];
                var data2 = _data[1];

                var moveData = new MoveData();
                // itemFrom is the item that finished first, not necessarily the one that started
                // first.
                moveData.itemFrom = data1.item;
                moveData.indexFrom = data1.indexSlot;
                moveData.itemTo = data2.item;
                moveData.indexTo = data2.indexSlot;


                OnItemMoveDone(moveData);

                // The list is cleared before AllItemMoveDone, so a handler that starts a new swap
                // begins with no records.
                _data.Clear();
                OnAllMoveDone();
            }
        }

        private readonly ICommonLevelConfig _commonConfig;
        private List<ItemMoveData> _data = new List<ItemMoveData>();
        private int _count;
    }
}
