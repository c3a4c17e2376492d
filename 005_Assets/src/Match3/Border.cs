/*
 * Gives a slot's border layer its own hit points, kept in a DestroyableItem created at the slot's
 * index and reset to full HP on construction. SetDamage applies a hit and then queues an
 * UpdateBordersWorker with the new HP, so SetDependencies must supply the workers manager before
 * any hit lands. UpdateHp instead pushes HP straight to the slot.
 */
using Common;
using UnityEngine;

namespace Match3
{
    public class Border
    {
        private readonly ISlot _slot;
        private readonly ItemType _itemType;
        private readonly IDestroyableItem _destroyableItem;
        private readonly IEffectsManager _effectsManager;
        private IWorkersManager _workersManager;
        
        public Border(ISlot slot, ItemType itemType, IResourcesManager resourcesManager, ItemProperties props, IEffectsManager effectsManager)
        {
            _slot = slot;
            _itemType = itemType;
            _effectsManager = effectsManager;
            _destroyableItem = new DestroyableItem(slot.Index, slot, resourcesManager);
            _destroyableItem.SetProperties(props);
            _destroyableItem.ResetHP();
        }

        public ItemType border => _itemType;
        public int indexSlot => _slot.Index;

        public void UpdateHp()
        {
            _slot.SetSpecialLayerHp(_destroyableItem.HP, _destroyableItem.MaxHp, this);   
        }

        public bool SetDamage(TypeDamage dmg, int damage)
        {
            // A hit lands only while HP is above zero and when dmg shares at least one flag bit
            // with the item's TypeDamage; otherwise nothing changes and false is returned.
            if (IsAlive() && (_destroyableItem.Properties.TypeDamage & dmg) > 0)
            {
                _destroyableItem.SetDamage(damage, false);
                _workersManager.AddWorker(new UpdateBordersWorker(_destroyableItem.HP, _destroyableItem.MaxHp, this, _slot, _effectsManager));
                return true;
            }

            return false;
        }

        public bool IsAlive()
        {
            return _destroyableItem.HP > 0;
        }
        
        public void SetDependencies(IWorkersManager workersManager)
        {
            _workersManager = workersManager;
        }
    }
}
