namespace Match3
{
    /// <summary>
    /// What an item is made of: the hit points it starts with and the kinds of damage it takes.
    /// </summary>
    public class ItemProperties
    {
        public int Hp { get; set; }

        public TypeDamage TypeDamage { get; set; }
    }
}
