/*
 * A scenario condition that allows execution only while no match-3 meta game is running.
 * CheckExecuteStatus derives the flag from the level manager's LevelStarted, and between
 * StartListen and StopListen the meta-game events set it directly: start clears it, and the
 * before-finish event sets it again.
 */
using Match3;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class NoMatch3Condition : ScenarioCondition
    {
        private readonly IMatch3LevelManager _levelManager;

        public NoMatch3Condition(IMatch3LevelManager levelManager)
        {
            _levelManager = levelManager;
        }

        public override void StartListen()
        {
            _levelManager.BeforeMetaGameFinished += OnBeforeMetaGameFinished;
            _levelManager.MetaGameStarted += OnMetaGameStarted;

            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _levelManager.BeforeMetaGameFinished -= OnBeforeMetaGameFinished;
            _levelManager.MetaGameStarted -= OnMetaGameStarted;
            
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = !_levelManager.LevelStarted;
        }

        private void OnMetaGameStarted(object sender, System.EventArgs e)
        {
            CanExecute = false;
        }

        private void OnBeforeMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            // Raised before the meta game finishes, so the condition already reports true while
            // finishing is still under way.
            CanExecute = true;
        }
    }
}
