/*
 * Same pointing step as the plain UI-element variant, with two differences. It listens to the UI
 * manager's pre-event instead of the event, so it reacts on the pre-event notification. It also
 * adds no extra parameters to the tutorial window. The pre-event handler is attached after base
 * setup and removed after the base close handling.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
	public class PrePointOnUIElementScenarioCommand : PointOnElementScenarioCommand
	{
		private readonly LogicAtomWindow _atomWindow;
		private readonly EventSources _source;
		private int _id;
		private readonly List<EventSources> _additionalEventSources = new List<EventSources>();

		public PrePointOnUIElementScenarioCommand(IMaskUIController maskUiController, IUIManager uiManager, IPositionConverter positionConverter, TutorialStepData tutorialStepData, int id, LogicAtomWindow atomWindow, EventSources source, List<EventSources> additionalEventSources) : base(maskUiController, uiManager, positionConverter, tutorialStepData, TypeOfShape.Circle)
		{
			_atomWindow = atomWindow;
			_source = source;
			_additionalEventSources = additionalEventSources;
			_id = id;
		}

		protected override void ExecuteInternal()
		{
			base.ExecuteInternal();

			// Subscribes to the pre-event, not the regular event, and only after base setup has
			// run.
			_uiManager.PreEventFromEventSourceWithParam += HandleEventFromEventSource;
		}

		protected override Vector3 Point => _uiManager.GetPointElement(_atomWindow, _source, _id);

		protected override Vector3 PointMask
		{
			get
			{
				var position = _positionConverter.ConvertPositionFromWorldUIToUIMaskWorld(Point);
				position.z = 0f;
				return position;
			}
		}

		private void HandleEventFromEventSource(object sender, EventArgsGeneric<EventSources, int> e)
		{
			// A match on the main source or on any additional source closes the window. The int
			// payload is ignored.
			if (e.SomeFirstObject == _source || _additionalEventSources.Contains(e.SomeFirstObject))
			{
				CloseWindow();
			}
		}

		protected override void HandleCloseWindow(object sender, EventArgsGeneric<IWindow, Match3Museum.Popup.LogicAtomWindowResult> e)
		{
			base.HandleCloseWindow(sender, e);

			_uiManager.PreEventFromEventSourceWithParam -= HandleEventFromEventSource;
		}
	}
}
