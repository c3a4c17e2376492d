namespace Match3
{
    /// <summary>
    /// A slot a hit reached and the item it held then.
    /// </summary>
    public class SlotDamageData
    {
        public readonly ISlot slot;
        public readonly IItem item;
        public TypeOfEffect damageEffect;
        public int hp;
        public bool isBottom;

        public SlotDamageData(ISlot slot, IItem item)
        {
            this.slot = slot;
            this.item = item;
        }
    }
}
