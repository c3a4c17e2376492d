/*
 * Tutorial step that points a circle-shaped mask at a UI element in a given window. It closes the
 * tutorial window when the UI manager reports an event from the element's source or from any of
 * the additional sources. ExecuteInternal runs the base setup first and then subscribes to the UI
 * manager's event. HandleCloseWindow runs the base close handling and then unsubscribes, so the
 * handler lives only as long as the window. Extra parameters given to the constructor are merged
 * into the tutorial window's parameters.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class PointOnUIElementScenarioCommand : PointOnElementScenarioCommand
    {
        private readonly LogicAtomWindow _atomWindow;
        private readonly EventSources _source;
        private int _id;
        private Dictionary<TypeOfParam, object> _prms;
        /// <summary>
        /// The constructor overwrites this initial list with the list it is passed.
        /// </summary>
        private readonly List<EventSources> _additionalEventSources = new List<EventSources>();

        public PointOnUIElementScenarioCommand(IMaskUIController maskUiController, IUIManager uiManager, IPositionConverter positionConverter, TutorialStepData tutorialStepData, int id, LogicAtomWindow atomWindow, EventSources source, List<EventSources> additionalEventSources, Dictionary<TypeOfParam, object> prms = null) : base(maskUiController, uiManager, positionConverter, tutorialStepData, TypeOfShape.Circle)
        {
            _atomWindow = atomWindow;
            _source = source;
            _additionalEventSources = additionalEventSources;
            _id = id;
            _prms = prms;
        }

        /// <summary>
        /// Runs the base first and then copies the extra parameters. A key the base already set is
        /// overwritten by this command's value. With null extra parameters, the base set is left
        /// unchanged.
        /// </summary>
        protected override void AddParamsToTutorialWindow(Dictionary<TypeOfParam, object> prms)
        {
            base.AddParamsToTutorialWindow(prms);

            if (_prms != null)
            {
                foreach (var prm in _prms)
                {
                    prms[prm.Key] = prm.Value;
                }
            }
        }

        protected override void ExecuteInternal()
        {
            base.ExecuteInternal();

            _uiManager.EventFromEventSourceWithParam += HandleEventFromEventSource;
        }

        /// <summary>
        /// This is an expression-bodied property, so the UI manager is asked for the element's
        /// point on every read.
        /// </summary>
        protected override Vector3 Point => _uiManager.GetPointElement(_atomWindow, _source, _id);

        protected override Vector3 PointMask
        {
            get
            {
                // Converts the UI point into the mask's world space. Only x and y are kept; z is
                // forced to 0.
                var position = _positionConverter.ConvertPositionFromWorldUIToUIMaskWorld(Point);
                position.z = 0f;
                return position;
            }
        }

        private void HandleEventFromEventSource(object sender, EventArgsGeneric<EventSources, int> e)
        {
            // Either the main source or any listed additional source closes the window. The int
            // carried by the event is not used.
            if (e.SomeFirstObject == _source || _additionalEventSources.Contains(e.SomeFirstObject))
            {
                CloseWindow();
            }
        }

        protected override void HandleCloseWindow(object sender, EventArgsGeneric<IWindow, Match3Museum.Popup.LogicAtomWindowResult> e)
        {
            base.HandleCloseWindow(sender, e);

            _uiManager.EventFromEventSourceWithParam -= HandleEventFromEventSource;
        }
    }
}
