namespace Match3
{
    /// <summary>
    /// The damage pattern of each bomb type.
    /// </summary>
    public interface IBombBoostsConfig
    {
        void Initialize();

        BombBoostData GetData(ItemType tp);
    }
}
