/*
 * Command that switches off the interactive restoration registered under one tag through the
 * restorations aggregator. The restoration states factory queues it on dispose, and it calls
 * OnDone right after.
 */
using Common.RestorableInteractives;

namespace Common
{
    public class DeactivateInteractiveRestorationCommand : Command
    {
        private readonly IRestorationsAggregator _restorationsAggregator;
        private readonly Tag _tag;

        public DeactivateInteractiveRestorationCommand(IRestorationsAggregator restorationsAggregator, Tag tag)
        {
            _restorationsAggregator = restorationsAggregator;
            _tag = tag;
        }

        public override void Do()
        {
            _restorationsAggregator.DeactivateInteractiveRestoration(_tag);
            OnDone();
        }
    }
}
