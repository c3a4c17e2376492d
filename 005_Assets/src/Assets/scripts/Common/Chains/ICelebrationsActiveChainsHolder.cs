/*
 * Contract for a set of active celebration story chains: chains are activated, optionally under a
 * tag, or deactivated, events exist for each change, and chains are read back by tag or as a list.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
    public interface ICelebrationsActiveChainsHolder
    {
        event EventHandler<EventArgsGeneric<StoryChainType>> ChainActivated;

        event EventHandler<EventArgsGeneric<StoryChainType>> ChainDeactivated;

        void ActivateChain(StoryChainType chain, Tag tag = null);

        void DeactivateChain(StoryChainType chain);

        StoryChainType GetChain(Tag tag);

        List<StoryChainType> GetChains();
    }
}
