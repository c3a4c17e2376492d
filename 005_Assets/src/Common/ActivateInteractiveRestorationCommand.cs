/*
 * Command that switches on the interactive restoration registered under one tag through the
 * restorations aggregator, and then calls OnDone right away.
 */
using Common.RestorableInteractives;

namespace Common
{
    public class ActivateInteractiveRestorationCommand : Command
    {
        private readonly IRestorationsAggregator _restorationsAggregator;
        private readonly Tag _tag;

        public ActivateInteractiveRestorationCommand(IRestorationsAggregator restorationsAggregator, Tag tag)
        {
            _restorationsAggregator = restorationsAggregator;
            _tag = tag;
        }

        public override void Do()
        {
            _restorationsAggregator.ActivateInteractiveRestoration(_tag);
            OnDone();
        }
    }
}
