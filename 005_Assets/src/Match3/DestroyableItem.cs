using Common;

namespace Match3
{
    /// <summary>
    /// An item on a slot that loses hit points to damage; its properties give the hit points it
    /// starts with.
    /// </summary>
    public class DestroyableItem : IDestroyableItem
    {
        private readonly int _index;
        private readonly ISlot _slot;
        private readonly IResourcesManager _resourcesManager;

        public DestroyableItem(int index, ISlot slot, IResourcesManager resourcesManager)
        {
            _index = index;
            _slot = slot;
            _resourcesManager = resourcesManager;
        }

        public int HP { get; private set; }

        public int MaxHp => Properties.Hp;

        public ItemProperties Properties { get; private set; }

        public void SetProperties(ItemProperties properties)
        {
            Properties = properties;
        }

        public void ResetHP()
        {
            HP = MaxHp;
        }

        public void SetDamage(int damage, bool updateVisual)
        {
            HP -= damage;
        }
    }
}
