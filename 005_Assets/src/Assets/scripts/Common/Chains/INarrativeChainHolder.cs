/*
 * Contract holding one current narrative chain, set by a call, with a ChainChanged event for
 * observers.
 */
using System;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
    public interface INarrativeChainHolder
    {
        event EventHandler<EventArgsGeneric<StoryChainType>> ChainChanged;

        StoryChainType CurrentChain { get; }

        void SetCurrentChain(StoryChainType chain);
    }
}
