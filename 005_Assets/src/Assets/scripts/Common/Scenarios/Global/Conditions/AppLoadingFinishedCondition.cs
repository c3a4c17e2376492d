/*
 * A scenario condition that becomes executable once the splash reports that loading has finished,
 * and checks again on each LoadingFinished event while it is listening.
 */
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class AppLoadingFinishedCondition : ScenarioCondition
    {
        private readonly ISplash _splash;

        public AppLoadingFinishedCondition(ISplash splash)
        {
            _splash = splash;
        }

        public override void StartListen()
        {
            _splash.LoadingFinished += HandleLoaded;

            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();

            _splash.LoadingFinished -= HandleLoaded;
        }

        protected override void CheckExecuteStatus()
        {
            // Reads the splash's Loaded flag rather than relying on the event alone, so a check
            // made after loading has already finished also passes.
            CanExecute = _splash.Loaded;
        }

        private void HandleLoaded(object sender, System.EventArgs e)
        {
            CheckExecuteStatus();
        }
    }
}
