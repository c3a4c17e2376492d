/*
 * Scenario condition that becomes executable once the dino manager reports a dino has moved. While
 * it is listening, each DinoMovedStateChanged event copies IsDinoMoved into CanExecute.
 * StartListen subscribes before calling the base, and StopListen unsubscribes after calling it.
 */
using Match3;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class DinoMovedCondition : ScenarioCondition
    {
        private readonly IDinoManager _dinoManager;

        public DinoMovedCondition(IDinoManager dinoManager)
        {
            _dinoManager = dinoManager;
        }

        public override void StartListen()
        {
            _dinoManager.DinoMovedStateChanged += HandleLastMovedStateChanged;
            base.StartListen();
        }

        private void HandleLastMovedStateChanged(object sender, global::Common.EventArgsGeneric<bool> e)
        {
            // The event's bool payload is ignored, and the current state is read again from the
            // manager.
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
