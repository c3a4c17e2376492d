/*
 * Picks the current level chain among those registered and forwards its level data: each level
 * property and GetLevelNumber read from GetCurrentChain. Adding or removing a chain, or any
 * Changed of a chain, raises this holder's Changed. On a win reported before the meta game
 * finishes, the current chain completes its own current level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Holds the level chains, the story's main and random chains from the start. A won level is
    /// completed in the chain it came from.
    /// </summary>
    public class LevelInfoHolder : ILevelInfoHolder
    {
        private readonly List<ILevelChainAdapter> _chains = new List<ILevelChainAdapter>();

        public LevelInfoHolder(IPoolManager poolManager, IMatch3LevelManager levelManager)
        {
            AddLevelChain(poolManager.Create<MainLevelChainAdapter>());
            AddLevelChain(poolManager.Create<RandomLevelChainAdapter>());
            levelManager.BeforeMetaGameFinished += HandleMetaGameFinished;
        }

        public event EventHandler Changed;

        public string LevelName => GetCurrentChain().LevelName;

        public LevelChainType LevelChainType => GetCurrentChain().LevelChainType;

        public string LevelChainTypeAnalyticsString => GetCurrentChain().LevelChainTypeAnalyticsString;

        public bool IsFirstPass => GetCurrentChain().IsFirstPass;

        public int GetLevelNumber()
        {
            return GetCurrentChain().LevelNumber;
        }

        public ILevelChainAdapter GetCurrentChain()
        {
            // The active chain with the highest Priority wins; on a tie the earlier added one, as
            // OrderByDescending keeps order; null if none is active.
            return _chains.Where(c => c.IsActive).OrderByDescending(c => c.Priority).FirstOrDefault();
        }

        public ILevelChainAdapter GetLevelChain(LevelChainType chainType)
        {
            // First chain of that type, active or not; null if none.
            return _chains.FirstOrDefault(c => c.LevelChainType == chainType);
        }

        public void AddLevelChain(ILevelChainAdapter chain)
        {
            _chains.Add(chain);
            chain.Changed += HandleChainChanged;
            // Raised at once so listeners can re-read the current chain.
            HandleChainChanged(chain, EventArgs.Empty);
        }

        public void RemoveLevelChain(ILevelChainAdapter chain)
        {
            chain.Changed -= HandleChainChanged;
            _chains.Remove(chain);
            HandleChainChanged(chain, EventArgs.Empty);
        }

        private void HandleChainChanged(object sender, EventArgs e)
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void HandleMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            // Null when no chain is active, and then a win completes nothing.
            var chain = GetCurrentChain();
            if (e.SomeFirstObject == GameResultType.Win && chain != null)
            {
                chain.CompleteLevel(chain.LevelChainType, chain.LevelNumber);
            }
        }
    }
}
