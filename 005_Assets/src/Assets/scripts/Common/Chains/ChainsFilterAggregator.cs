/*
 * Holds chain filters keyed by filter type, created by the factory, and acts as one filter that
 * accepts a story chain if any held filter does.
 */
using System.Collections.Generic;
using System.Linq;
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
  public class ChainsFilterAggregator : IChainsFilterAggregator, IChainsFilter
  {
    private          readonly IChainsFilterFactory _chainsFilterFactory;

    private readonly Dictionary<ChainFilterTypes, IChainsFilter> _availableFilters = new Dictionary<ChainFilterTypes, IChainsFilter>();

    public ChainsFilterAggregator(IChainsFilterFactory chainsFilterFactory)
    {
      _chainsFilterFactory = chainsFilterFactory;
    }

    /// <summary>
    /// With no filters added this returns false, so every chain is rejected.
    /// </summary>
    public bool IsFit(StoryChainType chain)
    {
      return _availableFilters.Any(f => f.Value.IsFit(chain));
    }

    public void AddFilter(ChainFilterTypes type)
    {
      // Adding a type that is already held throws, as Dictionary.Add does.
      _availableFilters.Add(type, _chainsFilterFactory.CreateChainsFilter(type));
    }

    public void RemoveFilter(ChainFilterTypes type)
    {
      _availableFilters.Remove(type);
    }
  }
}
