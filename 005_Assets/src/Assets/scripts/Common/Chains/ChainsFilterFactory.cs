/*
 * Maps a chain filter type to a new filter taken from the pool manager; a type without a case gets
 * an error log and a null result.
 */
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Chains
{
  public class ChainsFilterFactory : IChainsFilterFactory
  {
    private readonly IPoolManager       _poolManager;

    public ChainsFilterFactory(IPoolManager poolManager)
    {
      _poolManager = poolManager;
    }

    public IChainsFilter CreateChainsFilter(ChainFilterTypes type)
    {
      switch (type)
      {
        case ChainFilterTypes.Celebration: return _poolManager.Create<CelebrationsChainsFilter>();
        case ChainFilterTypes.Narrative: return _poolManager.Create<NarrativeChainsFilter>();
      }

      // Reached for any type other than Celebration or Narrative.
      Debug.LogError("Can not create chains filter with type: " + type);
      return null;
    }
  }
}
