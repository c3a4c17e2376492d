/*
 * Startup step that asks the review utilities to load their variables and finishes only when they
 * raise VariablesLoaded.
 */
using System;
using Common;
using Zenject;

namespace Match3Museum
{
    public class InitAppleReviewToolsCommand: Command
    {
        private readonly IAppleReviewUtils _reviewUtils;

        [Inject]
        public InitAppleReviewToolsCommand(IAppleReviewUtils reviewUtils)
        {
            _reviewUtils = reviewUtils;
        }

        public override void Do()
        {
            // The handler is subscribed before LoadVariables, so the command still completes if
            // the event fires during that call.
            _reviewUtils.VariablesLoaded += ServerVariablesLoaderOnLoadVariables;
            _reviewUtils.LoadVariables();
        }

        private void ServerVariablesLoaderOnLoadVariables(object sender, EventArgs eventArgs)
        {
            // Unsubscribing first keeps a later load from calling OnDone a second time.
            _reviewUtils.VariablesLoaded -= ServerVariablesLoaderOnLoadVariables;
            OnDone();
        }
    }
}
