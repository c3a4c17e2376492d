/*
 * Keeps the list of active story chains in activation order, each with an optional tag, and raises
 * events when that set changes. Activating a chain type that is already present does nothing, so
 * each type is held at most once and ChainActivated fires only for a new entry. Deactivating
 * removes that one entry and fires ChainDeactivated. GetChain maps a tag back to its chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
   public class CelebrationsActiveChainsHolder : ICelebrationsActiveChainsHolder
   {
      public event EventHandler<EventArgsGeneric<StoryChainType>> ChainActivated;
      public event EventHandler<EventArgsGeneric<StoryChainType>> ChainDeactivated;

      private class ChainInfo
      {
         public ChainInfo(StoryChainType storyChainType, Tag tag)
         {
            StoryChainType = storyChainType; 
            Tag = tag;
         }

         public StoryChainType StoryChainType { get; private set; }
         public Tag Tag { get; private set; }
      }

      private readonly List<ChainInfo> _chains = new List<ChainInfo>();

      public void ActivateChain(StoryChainType chain, Tag tag = null)
      {
         // All returns true on an empty list, so the first activation of any type is always added.
         if (_chains.All((t) => t.StoryChainType != chain))
         {
            _chains.Add(new ChainInfo(chain, tag));
            OnChainActivated(new EventArgsGeneric<StoryChainType>(chain));
         }
      }

      public void DeactivateChain(StoryChainType chain)
      {
         if (_chains.Any(t => t.StoryChainType == chain))
         {
            // ActivateChain keeps one entry per type, so removing the first match clears that type
            // completely.
            _chains.Remove(_chains.First(t => t.StoryChainType == chain));
            OnChainDeactivated(new EventArgsGeneric<StoryChainType>(chain));
         }
      }

      /// <summary>
      /// Returns Unknown for a null tag or when no entry's tag matches by ==. If several chains
      /// share a tag, Find returns the one activated earliest.
      /// </summary>
      public StoryChainType GetChain(Tag tag)
      {
         if (tag != null)
         {
            var chainInfo = _chains.Find(t => t.Tag == tag);
            if (chainInfo != null)
            {
               return chainInfo.StoryChainType;
            }
         }

         return StoryChainType.Unknown;
      }

      public List<StoryChainType> GetChains()
      {
         // Builds a new list in activation order, so callers changing it don't alter the holder.
         return _chains.Select(t => t.StoryChainType).ToList();
      }

      protected virtual void OnChainActivated(EventArgsGeneric<StoryChainType> e)
      {
         // The delegate is copied to a local before the null check, so the check and the call see
         // the same handler.
         var handler = ChainActivated;
         if (handler != null) handler(this, e);
      }

      protected virtual void OnChainDeactivated(EventArgsGeneric<StoryChainType> e)
      {
         var handler = ChainDeactivated;
         if (handler != null) handler(this, e);
      }
   }
}
