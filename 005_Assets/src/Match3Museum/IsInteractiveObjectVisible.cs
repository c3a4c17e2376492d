/*
 * Passes when PassedWithCondition accepts the check data under a test that a named interactive
 * object exists in the controller and is visible there. It re-evaluates on the manager's
 * visibility-change event.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
	public class IsInteractiveObjectVisible : CheckBase
	{
		private readonly IInteractiveObjectManager _interactiveObjectManager;
		private readonly IInteractiveObjectsController _interactiveObjectsController;
        
		public IsInteractiveObjectVisible(IInteractiveObjectManager interactiveObjectManager, IInteractiveObjectsController interactiveObjectsController, CheckData checkData) : base(checkData)
		{
			_interactiveObjectManager = interactiveObjectManager;
			_interactiveObjectsController = interactiveObjectsController;
		}

		private void InteractiveObjectManagerOnInteractiveVisibleChanged(object sender, EventArgsGeneric<InteractiveObjectsNames, bool> e)
		{
			OnChanged();
		}

		public override bool Passed()
		{
			Func<object, bool> condition = o =>
			{
				if (o == null) return false;
				InteractiveObjectsNames name = (InteractiveObjectsNames) Enum.Parse(typeof(InteractiveObjectsNames), o.ToString());
				// HasInteractive is tested first, so IsVisible is queried only for objects the
				// controller has; a null entry fails before any parse.
				return _interactiveObjectsController.HasInteractive(name) && _interactiveObjectsController.IsVisible(name, 0);
			};
			return PassedWithCondition(condition);
		}

		public override void Subscribe()
		{
			// The event comes from the interactive object manager, while Passed reads state from
			// the controller. The handler ignores the event's name and flag and only calls
			// OnChanged.
			_interactiveObjectManager.InteractiveVisibleChanged += InteractiveObjectManagerOnInteractiveVisibleChanged;
		}

		public override void Unsubscribe()
		{
			_interactiveObjectManager.InteractiveVisibleChanged -= InteractiveObjectManagerOnInteractiveVisibleChanged;
		}
	}
}
