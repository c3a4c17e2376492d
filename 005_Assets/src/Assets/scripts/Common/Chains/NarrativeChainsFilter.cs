/*
 * Lets exactly one story chain pass: the holder's current narrative chain. It is read at
 * construction and read again on every chain-changed event.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
    public class NarrativeChainsFilter : BaseChainsFilter
    {
        private readonly INarrativeChainHolder _narrativeChainHolder;

        public NarrativeChainsFilter(INarrativeChainHolder narrativeChainHolder)
        {
            _narrativeChainHolder = narrativeChainHolder;
            UpdateAvailableChains();
            _narrativeChainHolder.ChainChanged += DoWhenNarrativeChainChanged;
        }

        private void DoWhenNarrativeChainChanged(object sender, EventArgsGeneric<StoryChainType> e)
        {
            UpdateAvailableChains();
        }

        private void UpdateAvailableChains()
        {
            // Clearing first keeps the list at a single entry.
            _availableChains.Clear();
            _availableChains.Add(_narrativeChainHolder.CurrentChain);
        }
    }
}
