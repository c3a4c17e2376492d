/*
 * Holds the current narrative story chain, starting as Unknown, and raises ChainChanged with the
 * new value whenever it is set to a different chain.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
  public class NarrativeChainHolder : INarrativeChainHolder
  {
    #region Variables

    public event System.EventHandler<EventArgsGeneric<StoryChainType>> ChainChanged;

    public StoryChainType CurrentChain { get; private set; }
    #endregion

    public NarrativeChainHolder()
    {
      CurrentChain = StoryChainType.Unknown;
    }

    public void SetCurrentChain(StoryChainType chain)
    {
      // Setting the same chain again does nothing, so listeners hear only real changes.
      if (CurrentChain != chain)
      {
        CurrentChain = chain;
        OnChainChanged(new EventArgsGeneric<StoryChainType>(CurrentChain));
      }
    }

    protected virtual void OnChainChanged(EventArgsGeneric<StoryChainType> e)
    {
      var handler = ChainChanged;
      if (handler != null) handler(this, e);
    }
  }
}
