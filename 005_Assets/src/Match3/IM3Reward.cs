using Common;

namespace Match3
{
    /// <summary>
    /// The level's additional rewards, one pack per named source, paid when the level is won.
    /// Setting a source again replaces its pack.
    /// </summary>
    public interface IM3Reward
    {
        void SetAdditionalReward(string name, CurrencyPack reward);

        CurrencyPack AdditionalReward { get; }
    }
}
