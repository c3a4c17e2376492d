/*
 * Startup step that tells the max-level UI restriction to start listening and then reports
 * completion at once. This command never stops that listening.
 */
using Common;
using Zenject;

namespace Match3Museum
{
    public class InitMaxLevelUiRestriction : Command
    {
        private IMaxLevelUIRestriction _maxLevelUiRestriction;

        [Inject]
        public InitMaxLevelUiRestriction(IMaxLevelUIRestriction maxLevelUiRestriction)
        {
            _maxLevelUiRestriction = maxLevelUiRestriction;
        }

        public override void Do()
        {
            _maxLevelUiRestriction.Listen();
            OnDone();
        }
    }
}
