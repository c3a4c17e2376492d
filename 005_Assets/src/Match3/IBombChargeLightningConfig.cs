namespace Match3
{
    /// <summary>
    /// How much of the lightning meter each exploded bomb type fills, as a fraction.
    /// </summary>
    public interface IBombChargeLightningConfig
    {
        void Initialize();

        float GetPercentByItemType(ItemType item);
    }
}
