/*
 * Command that looks up the restoration registered under a tag and resets its counter, calling
 * OnDone in the same call. The restoration states factory runs it while resetting a celebration.
 */
using Common.RestorableInteractives;

namespace Common
{
    public class ResetInteractiveRestorationCounterCommand : Command
    {
        private readonly IRestorationsAggregator _restorationsAggregator;
        private readonly Tag _tag;

        public ResetInteractiveRestorationCounterCommand(IRestorationsAggregator restorationsAggregator, Tag tag)
        {
            _restorationsAggregator = restorationsAggregator;
            _tag = tag;
        }

        public override void Do()
        {
            _restorationsAggregator.GetRestorationByTag(_tag).Counter.Reset();
            OnDone();
        }
    }
}
