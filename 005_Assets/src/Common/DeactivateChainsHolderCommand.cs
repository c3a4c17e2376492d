/*
 * Deactivates the stored story chain type in the celebrations' active chains holder. It calls
 * OnDone in the same Do call, so the command completes without waiting on anything.
 */
using Assets.scripts.Common.Chains;
using Match3Museum;

namespace Common
{
    public class DeactivateChainsHolderCommand : Command
    {
        private readonly ICelebrationsActiveChainsHolder _celebrationsActiveChainsHolder;
        private readonly StoryChainType _chainType;

        public DeactivateChainsHolderCommand(ICelebrationsActiveChainsHolder celebrationsActiveChainsHolder, StoryChainType chainType)
        {
            _celebrationsActiveChainsHolder = celebrationsActiveChainsHolder;
            _chainType = chainType;
        }

        public override void Do()
        {
            _celebrationsActiveChainsHolder.DeactivateChain(_chainType);
            OnDone();
        }
    }
}
