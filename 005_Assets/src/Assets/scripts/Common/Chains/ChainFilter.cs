/*
 * A filter decides whether a story chain fits. The aggregator adds or removes filters by their
 * type, and the factory builds one filter for a given type.
 */
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
    public enum ChainFilterTypes
    {
        Unknown,
        Narrative,
        Celebration
    }

    public interface IChainsFilter
    {
        bool IsFit(StoryChainType chain);
    }

    public interface IChainsFilterAggregator : IChainsFilter
    {
        void AddFilter(ChainFilterTypes type);

        void RemoveFilter(ChainFilterTypes type);
    }

    public interface IChainsFilterFactory
    {
        IChainsFilter CreateChainsFilter(ChainFilterTypes type);
    }
}
