/*
 * Scenario condition that becomes executable while the story model's current location equals the
 * map name given at construction. StartListen subscribes to location changes before calling the
 * base, and each change re-evaluates CanExecute. StopListen reverses this, calling the base first
 * and then unsubscribing.
 */
using Assets.scripts._api.LocationMap;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class CurrentStoryLocationCondition : ScenarioCondition
    {
        private readonly IStoryLocationsModel _storyLocationsModel;
        private readonly MapNames _mapName;

        public CurrentStoryLocationCondition(IStoryLocationsModel storyLocationsModel, MapNames mapName)
        {
            _storyLocationsModel = storyLocationsModel;
            _mapName = mapName;
        }
        
        public override void StartListen()
        {
            _storyLocationsModel.StoryLocationChanged += HandleStoryLocationChanged;
            base.StartListen();
        }

        private void HandleStoryLocationChanged(object sender, EventArgsGeneric<MapNames> e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _storyLocationsModel.StoryLocationChanged -= HandleStoryLocationChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // The event's payload is ignored and the model is read directly, so the check gives
            // the same answer whether or not an event triggered it.
            CanExecute = _storyLocationsModel.StoryLocation == _mapName;
        }
    }
}
