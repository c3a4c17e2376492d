/*
 * Groups slot borders by slot index, damages them when slots take damage, and answers whether a
 * piece may move or be swapped across them. Initialize must run first: it builds the index, hooks
 * every slot's DamageTaken event and creates the ordered condition lists that CanMove and CanSwap
 * walk, and Free removes those hooks. Damage reaches the borders on the damaged slot and matching
 * borders on its four neighbours. A set of already damaged borders, emptied whenever a transaction
 * stops, limits each border to one successful hit per transaction.
 */
using Common;
using Match3Museum;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3
{
    public class BordersManager : IBordersManager
    {
        private readonly IM3TransactionsHolder _m3TransactionsHolder;
        private readonly IEffectsManager _effectsManager;
        /// <summary>
        /// Holds the borders whose SetDamage returned true since the last stopped transaction;
        /// further damage skips them until HandleTransactionStopped clears the set.
        /// </summary>
        private HashSet<Border> _handledBorders = new HashSet<Border>();
        private IBorderCondition[] _canMoveConditions;
        private IBorderCondition[] _canSwapConditions;
        private ISlotsManager _slotsManager;
        private IWorkersManager _workersManager;
        /// <summary>
        /// Maps a grid offset from the damaged slot to the border type that is damaged on the
        /// neighbour at that offset; for example, the slot at offset (-1,0) only loses a
        /// border_right.
        /// </summary>
        private Dictionary<Vector2Int, ItemType> _neighbours = new Dictionary<Vector2Int, ItemType>()
        {
            { Vector2Int.down, ItemType.border_top },
            { Vector2Int.up, ItemType.border_bottom },
            { Vector2Int.left, ItemType.border_right },
            { Vector2Int.right, ItemType.border_left }
        };

        private Dictionary<int/*slotIndex*/, List<Border>> _data = new Dictionary<int, List<Border>>();

        public BordersManager(IM3TransactionsHolder m3TransactionsHolder, IWorkersManager workersManager, IEffectsManager effectsManager)
        {
            _m3TransactionsHolder = m3TransactionsHolder;
            _workersManager = workersManager;
            _effectsManager = effectsManager;
            _m3TransactionsHolder.TransactionStopped += HandleTransactionStopped;
        }

        private void HandleTransactionStopped(object sender, System.EventArgs e)
        {
            _handledBorders.Clear();
        }

        public void Initialize(List<Border> data, ISlotsManager slotsManager)
        {
            _data.Clear();

            for (int i = 0; i < data.Count; i++)
            {
                var item = data[i];
                item.SetDependencies(_workersManager);

                // Several borders can share one slot index, so each index holds a list.
                if (!_data.ContainsKey(item.indexSlot))
                {
                    _data[item.indexSlot] = new List<Border>();
                }

                _data[item.indexSlot].Add(item);
            }

            _slotsManager = slotsManager;

            foreach (var slot in _slotsManager.GetAllSlots(null))
            {
                slot.DamageTaken += HandleDamageTaken;

                if (_data.ContainsKey(slot.Index))
                {
                    foreach (var item in _data[slot.Index])
                    {
                        item.UpdateHp();
                    }
                }
            }

            // Order matters here, because CanMove and CanSwap return the first result that is not
            // Undefined.
            _canMoveConditions = new IBorderCondition[]
            {
                new BorderConditionMoveFromTopToDown(this),
                new BorderConditionMoveFromLeftToRightDown(this, _slotsManager),
                new BorderConditionMoveFromRightToLeftDown(this, _slotsManager)
            };

            _canSwapConditions = new IBorderCondition[]
            {
                 new BorderConditionSwipeVertical(this),
                 new BorderConditionSwypeLeftToRight(this, _slotsManager),
                 new BorderConditionSwypeRightToLeft(this, _slotsManager)
            };
        }

        private void HandleDamageTaken(object sender, EventArgsGeneric<int, TypeDamage, List<SlotDamageData>> e)
        {
            ISlot slot = (ISlot)sender;

            if (_data.ContainsKey(slot.Index))
            {
                foreach (var item in _data[slot.Index])
                {
                    // SetDamage takes the damage type first and the event's int value second,
                    // which is the reverse of the event argument order.
                    if (!_handledBorders.Contains(item) && item.SetDamage(e.Object2, e.Object1))
                    {
                        _handledBorders.Add(item);
                    }
                }
            }

            foreach (var item in _neighbours)
            {
                ISlot nearSlot = _slotsManager.GetSlot(slot.SlotIndices + item.Key);

                if (nearSlot != null && _data.ContainsKey(nearSlot.Index))
                {
                    foreach (var border in _data[nearSlot.Index])
                    {
                        if (!_handledBorders.Contains(border) && border.border == item.Value && border.SetDamage(e.Object2, e.Object1))
                        {
                            _handledBorders.Add(border);
                        }
                    }
                }
            }
        }

        public MoveResult CanMove(ISlot from, ISlot to)
        {
            // Returns the first decided result; when every condition returns Undefined, the move
            // is refused with Fail.
            Vector2Int difference = to.SlotIndices - from.SlotIndices;

            for (int i = 0; i < _canMoveConditions.Length; i++)
            {
                MoveResult result = _canMoveConditions[i].Validate(from, to, difference);

                if (result != MoveResult.Undefined)
                {
                    return result;
                }
            }

            return MoveResult.Fail;
        }

        public MoveResult CanSwap(ISlot from, ISlot to)
        {
            // Same scan over the swap conditions. For example, from (2,2) to (3,2) the difference
            // is (1,0), so the right-to-left check returns Undefined and the left-to-right check
            // decides, unless the vertical check, which runs first, has already returned a result.
            Vector2Int difference = to.SlotIndices - from.SlotIndices;

            for (int i = 0; i < _canSwapConditions.Length; i++)
            {
                MoveResult result = _canSwapConditions[i].Validate(from, to, difference);

                if (result != MoveResult.Undefined)
                {
                    return result;
                }
            }

            return MoveResult.Fail;
        }

        public bool ContainsBorder(int indexSlot, ItemType border)
        {
            // Borders are never removed from the lists after Initialize, so the IsAlive test is
            // what keeps destroyed borders from blocking.
            return _data.ContainsKey(indexSlot) && _data[indexSlot].Any(b => b.border == border && b.IsAlive());
        }

        public void Free()
        {
            // Detaches exactly the handlers that Initialize attached, using the slot manager
            // stored there.
            foreach (var slot in _slotsManager.GetAllSlots(null))
            {
                slot.DamageTaken -= HandleDamageTaken;
            }
        }
    }
}
