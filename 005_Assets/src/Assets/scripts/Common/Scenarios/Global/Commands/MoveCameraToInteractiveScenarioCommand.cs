/*
 * Moves the camera to the first interactive object in a named group, and finishes the command when
 * that move ends. Execute first checks that the interactive is present in the location and that
 * its group has at least one object. If either check fails, it logs a warning and finishes at
 * once, so callers still get Finished. Otherwise it converts the object's world position into the
 * location map's local space, subscribes to the camera mover's Moved event, and starts a
 * one-second linear move. OnCameraMoved finishes the command and detaches itself from Moved.
 */
using WelriNex;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class MoveCameraToInteractiveScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly ICameraMover _cameraMover;
        private readonly ILocationMap _locationMap;
        private readonly IInteractiveObjectManager _interactiveObjectManager;
        private readonly IQuavinorLogger _logger;
        private readonly InteractiveObjectsNames _interactive;

        public MoveCameraToInteractiveScenarioCommand(ICameraMover cameraMover, ILocationMap locationMap, InteractiveObjectsNames interactive, IInteractiveObjectManager interactiveObjectsStorage, IQuavinorLogger logger)
        {
            _cameraMover = cameraMover;
            _locationMap = locationMap;
            _interactive = interactive;
            _interactiveObjectManager = interactiveObjectsStorage;
            _logger = logger;
        }

        public override void Execute()
        {
            if (false == _interactiveObjectManager.IsInteractiveObjectThere(_interactive))
            {
                _logger.LogMessage("Can not move camera to interactive: "+_interactive+". There is no such interactive in that location.", LoggerLevel.Warning, LoggerChannel.Game);
                Finish();
                return;
            }

            var interactivesForSelectedType = _interactiveObjectManager.GetGroupInteractivesByNameGroup(_interactive.ToString());
            if (interactivesForSelectedType == null || interactivesForSelectedType.Length == 0)
            {
                _logger.LogMessage("Can not move camera to interactive: "+_interactive+". Can not find InteractiveObjectVisual.", LoggerLevel.Warning, LoggerChannel.Game);
                Finish();
                return;
            }

            // Only the first object of the group is used as the target, even when the group holds
            // several.
            var targetWorldPosition = interactivesForSelectedType[0].Transform.position;
            // The target is passed to MoveCamera in the location map's local coordinates, not in
            // world coordinates.
            var interactivePoint = _locationMap.Transform.InverseTransformPoint(targetWorldPosition);
            // The handler is attached before MoveCamera is called, so it is already in place if
            // Moved is raised during that call.
            _cameraMover.Moved += OnCameraMoved;
            _cameraMover.MoveCamera(interactivePoint, 1f, EasingFunction.Ease.Linear);
        }

        private void OnCameraMoved(object sender, System.EventArgs e)
        {
            Finish();
            // Detaching the handler stops later camera moves from finishing this command again.
            _cameraMover.Moved -= OnCameraMoved;
        }
    }
}
