/*
 * Allows execution only while neither a level download nor a match-3 load is in progress. It
 * re-evaluates whenever loading starts, a level finishes loading or the match-3 load state
 * changes.
 */
using System;
using Common;
using Match3;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class NoLoadingLevelCondition : ScenarioCondition
    {
        private readonly ILevelDownloadingManager _downloadingManager;
        private readonly IMatch3LoadState _match3LoadState;
        public NoLoadingLevelCondition(ILevelDownloadingManager downloadingManager, IMatch3LoadState match3LoadState)
        {
            _downloadingManager = downloadingManager;
            _match3LoadState = match3LoadState;
        }

        public override void StartListen()
        {
            _downloadingManager.LoadingStarted += HandleState;
            _downloadingManager.AfterLevelLoaded  += HandleState;
            _match3LoadState.StateChanged += HandleState;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _downloadingManager.LoadingStarted -= HandleState;
            _downloadingManager.AfterLevelLoaded -= HandleState;
            _match3LoadState.StateChanged -= HandleState;
        }

        protected override void CheckExecuteStatus()
        {
            // Both flags are read fresh on every check, so no event data needs to be kept.
            CanExecute = !_downloadingManager.LoadingInProgress && !_match3LoadState.IsLoading;
        }

        /// <summary>
        /// One handler serves all three events, and each event only triggers a fresh check.
        /// </summary>
        private void HandleState(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }
    }
}
