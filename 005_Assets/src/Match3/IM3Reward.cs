using Common;

namespace Match3
{
    /// <summary>
    /// The rewards a level pays on a win on top of its coins, each set by name by the mechanics
    /// that give it.
    /// </summary>
    public interface IM3Reward
    {
        void SetAdditionalReward(string name, CurrencyPack pack);

        CurrencyPack AdditionalReward { get; }
    }
}
