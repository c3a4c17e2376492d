/*
 * Mirrors the dino manager's IsDinoMoved flag as CanExecute, and re-reads it whenever the manager
 * raises DinoMovedStateChanged.
 */
using Common;
using Match3;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class DinoMovedScenarioCondition : ScenarioCondition
    {
        private readonly IDinoManager _dinoManager;

        public DinoMovedScenarioCondition(IDinoManager dinoManager)
        {
            _dinoManager = dinoManager;
        }

        public override void StartListen()
        {
            _dinoManager.DinoMovedStateChanged += HandleLastMovedStateChanged;
            base.StartListen();
        }

        /// <summary>
        /// The bool in the event payload is ignored; the status is re-read from the manager
        /// instead.
        /// </summary>
        private void HandleLastMovedStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _dinoManager.DinoMovedStateChanged -= HandleLastMovedStateChanged;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = _dinoManager.IsDinoMoved;
        }
    }
}
