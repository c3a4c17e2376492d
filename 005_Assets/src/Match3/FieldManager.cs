/*
 * Builds and runs the visual match-3 field. CreateField replaces any earlier field view and loads
 * the background. It computes slot positions, then makes one slot per level index, each with a
 * background tile and a spawned item. Finally it hands the slots to the slots manager and the
 * configured walls to the borders manager. CreateItem, RemoveItem and MoveItem create, destroy and
 * tween item views inside that field view, so CreateField must run first. LastMovedState links
 * field motion to a FieldMoved transaction and to ItemsMoveFinished, which DinoManager listens to.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.M3Backgrounds;
using DG.Tweening;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Builds the level's field: the slots with their backgrounds and the items the level places,
    /// and moves item views.
    /// </summary>
    public class FieldManager : IFieldManager, IItemsManager
    {
        private readonly ILevelConfig _levelConfig;
        private readonly IIndicesHelper _indicesHelper;
        private readonly ISlotPositionCalculate _slotPositionCalculate;
        private readonly ISlotsManager _slotsManager;
        private readonly ISpawnStrategy _spawnStrategy;
        private readonly IBordersManager _bordersManager;
        private readonly IResourcesManager _resourcesManager;
        private readonly IEffectsManager _effectsManager;
        private readonly IM3TransactionsHolder _m3TransactionsHolder;
        private readonly IM3BackgroundsHolder _backgroundsHolder;
        /// <summary>
        /// One transaction instance is reused, so the holder gets and loses the same object each
        /// time the moved state flips.
        /// </summary>
        private readonly M3Transaction _fieldMoved = new M3Transaction(M3TransactionTypes.FieldMoved);
        private FieldVisual _fieldVisual;
        private bool _lastMovedState;

        public FieldManager(ILevelConfig levelConfig, IIndicesHelper indicesHelper, ISlotPositionCalculate slotPositionCalculate, ISlotsManager slotsManager, ISpawnStrategy spawnStrategy,
            IBordersManager bordersManager, IResourcesManager resourcesManager, IEffectsManager effectsManager, IM3TransactionsHolder m3TransactionsHolder,
            IM3BackgroundsHolder backgroundsHolder)
        {
            _levelConfig = levelConfig;
            _indicesHelper = indicesHelper;
            _slotPositionCalculate = slotPositionCalculate;
            _slotsManager = slotsManager;
            _spawnStrategy = spawnStrategy;
            _bordersManager = bordersManager;
            _resourcesManager = resourcesManager;
            _effectsManager = effectsManager;
            _m3TransactionsHolder = m3TransactionsHolder;
            _backgroundsHolder = backgroundsHolder;
        }

        public event System.EventHandler<EventArgsGeneric<bool>> LastMovedStateChanged;
        public event System.EventHandler ItemsMoveFinished;

        public IFieldVisual FieldVisual => _fieldVisual;

        public bool LastMovedState
        {
            get { return _lastMovedState; }
            set
            {
                // Setting the current value again does nothing: no transaction change and no
                // events.
                if (_lastMovedState != value)
                {
                    _lastMovedState = value;
                    // While items are moving, the FieldMoved transaction stays in the holder; it
                    // is removed as soon as moving stops.
                    if (value) _m3TransactionsHolder.AddTransaction(_fieldMoved); else _m3TransactionsHolder.RemoveTransaction(_fieldMoved);
                    LastMovedStateChanged?.Invoke(this, new EventArgsGeneric<bool>(value));
                    // ItemsMoveFinished fires only on a change from true to false, after
                    // LastMovedStateChanged.
                    if (!value)
                    {
                        ItemsMoveFinished?.Invoke(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        public void CreateField()
        {
            // A field built earlier is destroyed first, so calling CreateField again leaves a
            // single field view.
            if (_fieldVisual != null)
            {
                Object.Destroy(_fieldVisual.gameObject);
            }
            _fieldVisual = Object.Instantiate(Resources.Load<GameObject>("Match3/FieldVisual")).GetComponent<FieldVisual>();
            _fieldVisual.SetBackground(_resourcesManager.LoadResource<Sprite>(_backgroundsHolder.GetBackground().Id));
            // Positions must be computed before the loop, which reads them through GetPosition.
            _slotPositionCalculate.Calculate();

            var size = _levelConfig.FieldSize;
            var slots = new List<ISlot>();
            // Slot index i has the grid indices IIndicesHelper gives for i; the slot keeps both.
            for (var index = 0; index < _levelConfig.Length; index++)
            {
                var indices = _indicesHelper.GetIndices(index);
                var slot = new Slot(index, indices, _slotPositionCalculate.GetPosition(indices));
                var background = Object.Instantiate(Resources.Load<GameObject>("Match3/SlotBackground"), _fieldVisual.Transform).GetComponent<SlotBackgroundVisual>();
                // The background tile sits at the slot's position inside the field view, and its
                // transform becomes the slot's View.
                background.transform.localPosition = slot.Position;
                slot.View = background.transform;
                // Each flag says whether a neighbour lies on that side inside the field size. On a
                // 9x9 field, slot (0,0) gets right and top only, and of the corners only
                // right-top.
                bool left = indices.x > 0, right = indices.x < size.x - 1, bottom = indices.y > 0, top = indices.y < size.y - 1;
                background.SetBackgroundState(new SlotLayoutData(true, left, right, top, bottom, left && top, left && bottom, right && top, right && bottom));
                // The first item's view is placed at the slot's own position.
                CreateItem(slot, _spawnStrategy.GetItem(indices, false), slot.Position);
                slots.Add(slot);
            }
            // The slots manager is filled only after every slot exists. Borders are built after
            // it, because they look up their slots through it.
            _slotsManager.Initialize(slots);
            // Each configured border becomes a Border on the slot its key names, with the level's
            // border HP and damage from matches or bombs.
            _bordersManager.Initialize(_levelConfig.Borders.Select(b => new Border(_slotsManager.GetSlot(b.Key), b.Value, _resourcesManager, new ItemProperties { Hp = _levelConfig.BorderHp, TypeDamage = TypeDamage.Match | TypeDamage.Bomb }, _effectsManager)).ToList(),
                _slotsManager);
        }

        public void CreateItem(ISlot slot, ItemType type, Vector3 position)
        {
            var view = Object.Instantiate(Resources.Load<GameObject>("Match3/Item"), _fieldVisual.Transform);
            // The view's game object is named after the item type.
            view.name = type.ToString();
            view.transform.localPosition = position;
            slot.Item = new Item(type, view);
        }

        public void RemoveItem(ISlot slot)
        {
            // The slot must hold an item; its view is destroyed and the slot is left empty.
            Object.Destroy(slot.Item.GameObject);
            slot.Item = null;
        }

        public void MoveItem(ISlot to, IItemMoveBehaviour behaviour)
        {
            // The item is taken from the target slot, so the caller must already have placed it
            // there.
            var item = to.Item;
            var transform = item.GameObject.transform;
            behaviour.MoveStart(item);
            // Duration is distance divided by speed, e.g. 2 units at speed 8 gives 0.25 s. On
            // completion, MoveFinish gets the same item and the target slot's index.
            transform.DOLocalMove(to.Position, Vector3.Distance(transform.localPosition, to.Position) / behaviour.Speed)
                .OnComplete(() => behaviour.MoveFinish(item, to.Index));
        }
    }
}
