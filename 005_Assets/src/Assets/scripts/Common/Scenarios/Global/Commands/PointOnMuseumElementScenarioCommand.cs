/*
 * Runs a tutorial step that draws a circular mask over a museum interactive object and closes its
 * window when the player clicks one of the listed objects. The position comes from the first
 * listed name whose object is shown, using the first member of that group. That position is
 * converted from the game world to UI space, and then to mask space. The click listener is added
 * in ExecuteInternal and stays attached until HandleCloseWindow removes it.
 */
using System.Linq;
using Common;
using Match3Museum;
using Swaps.Interactive;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class PointOnMuseumElementScenarioCommand : PointOnElementScenarioCommand
    {
        private readonly IInteractiveObjectManager _interactiveObjectManager;
        private readonly InteractiveObjectsNames[] _interativeObjectsNames;

        public PointOnMuseumElementScenarioCommand(IMaskUIController maskUiController, IUIManager uiManager,
            IPositionConverter positionConverter, TutorialStepData tutorialStepData, 
            IInteractiveObjectManager interactiveObjectManager, IInteractiveObjectManager interactiveObjectsStorage,
            InteractiveObjectsNames[] interativeObjectsNames) : base(maskUiController, uiManager,
            positionConverter, tutorialStepData, TypeOfShape.Circle)
        {
            _interactiveObjectManager = interactiveObjectManager;
            _interativeObjectsNames = interativeObjectsNames;
            _interactiveObjectManager = interactiveObjectsStorage;
        }

        private void HandleInteractiveEvent(object sender, EventArgsGeneric<InteractiveObjectsEvents, IInteractiveObjectVisual> e)
        {
            // Only clicks count, and only on one of the listed names; with a null list, no click
            // ever closes the window.
            if (e.SomeFirstObject == InteractiveObjectsEvents.Click && _interativeObjectsNames != null && _interativeObjectsNames.Contains(e.SomeSecondObject.NameInteractive))
            {
                CloseWindow();
            }
        }

        protected override void ExecuteInternal()
        {
            base.ExecuteInternal();
            // Subscribes after the base step has run, so clicks are only watched once the step is
            // showing.
            _interactiveObjectManager.InteractiveEvent += HandleInteractiveEvent;
        }

        protected override Vector3 Point
        {
            get
            {
                // With no names there is nothing to point at, so the mask falls back to the
                // origin.
                if (_interativeObjectsNames == null)
                {
                    return Vector3.zero;
                }

                // Checks the names in list order and picks the first one that is shown; if none is
                // shown, FirstOrDefault yields the enum's default value.
                var name = _interativeObjectsNames
                    .FirstOrDefault(n =>
                    {
                        return _interactiveObjectManager.IsInteractiveObjectShown(n);
                    });

                if (name == InteractiveObjectsNames.None)
                {
                    return Vector3.zero;
                }
                // The chosen name's text is used as a group key, and only the group's first member
                // (index 0) is pointed at.
                var interactiveObjectIsShown = _interactiveObjectManager.GetGroupInteractivesByNameGroup(name.ToString());
                if (interactiveObjectIsShown == null || interactiveObjectIsShown.Length == 0)
                {
                    Debug.LogError($"Can not find interactive with name: {name}");
                    return Vector3.zero;
                }
                var pointInGameWorld = interactiveObjectIsShown[0].Transform.position;
                var pointInUIWorld =
                    _positionConverter.ConvertPositionFromGameToUIWorld(pointInGameWorld);
                // Z is zeroed so the point lies flat on the UI plane.
                pointInUIWorld.z = 0;
                return pointInUIWorld;
            }
        }

        protected override Vector3 PointMask
        {
            get
            {
                // Builds on Point, so each case where Point returns zero is still passed through
                // the mask conversion.
                var pointInMask = _positionConverter.ConvertPositionFromWorldUIToUIMaskWorld(Point);
                pointInMask.z = 0;
                return pointInMask;
            }
        }

        protected override void HandleCloseWindow(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            base.HandleCloseWindow(sender, e);
            // Detaching after the base close handling stops later clicks from calling CloseWindow
            // again.
            _interactiveObjectManager.InteractiveEvent -= HandleInteractiveEvent;
        }
    }
}
