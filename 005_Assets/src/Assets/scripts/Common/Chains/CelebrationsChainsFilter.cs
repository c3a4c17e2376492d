/*
 * Keeps the inherited chain list in step with a holder of active celebration chains. The
 * constructor copies the holder's current chains, and after that activation and deactivation
 * events add or remove single entries.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Chains
{
    public class CelebrationsChainsFilter : BaseChainsFilter
    {
        private readonly ICelebrationsActiveChainsHolder _celebrationsActiveChainsHolder;

        public CelebrationsChainsFilter(ICelebrationsActiveChainsHolder celebrationsActiveChainsHolder)
        {
            _celebrationsActiveChainsHolder = celebrationsActiveChainsHolder;
            // The list is seeded only here; after this point, only the two event handlers change
            // it.
            UpdateAvailableChains();

            celebrationsActiveChainsHolder.ChainActivated += HandleChainActivated;
            celebrationsActiveChainsHolder.ChainDeactivated += HandleChainDeactivated;
        }

        private void HandleChainDeactivated(object sender, EventArgsGeneric<StoryChainType> e)
        {
            // List.Remove deletes only the first match and does nothing if the chain is absent, so
            // a chain added twice stays fit after one deactivation.
            _availableChains.Remove(e.SomeObject);
        }

        private void HandleChainActivated(object sender, EventArgsGeneric<StoryChainType> e)
        {
            _availableChains.Add(e.SomeObject);
        }

        private void UpdateAvailableChains()
        {
            _availableChains.Clear();
            var chains = _celebrationsActiveChainsHolder.GetChains();
            foreach (var chain in chains)
            {
                _availableChains.Add(chain);
            }
        }
    }
}
