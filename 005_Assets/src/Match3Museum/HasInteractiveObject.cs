/*
 * Passes when PassedWithCondition accepts the check data under a test that each named interactive
 * object has some level bought, and re-evaluates whenever the controller raises Bought.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
	public class HasInteractiveObject : CheckBase
	{
		private readonly IInteractiveObjectsController _interactiveObjectsController;
        
		public HasInteractiveObject(IInteractiveObjectsController actionsManager, CheckData checkData) : base(checkData)
		{
			_interactiveObjectsController = actionsManager;
		}

		public override bool Passed()
		{
			Func<object, bool> condition = o =>
			{
				if (o == null) return false;
				// The value's text must match an InteractiveObjectsNames member exactly, since no
				// ignore-case flag is passed; a null entry counts as not bought.
				InteractiveObjectsNames name = (InteractiveObjectsNames) Enum.Parse(typeof(InteractiveObjectsNames), o.ToString());
				return _interactiveObjectsController.IsAnyLevelBought(name);
			};
			return PassedWithCondition(condition);
		}

		public override void Subscribe()
		{
			_interactiveObjectsController.Bought += InteractiveObjectsChanged;
		}

		public override void Unsubscribe()
		{
			_interactiveObjectsController.Bought -= InteractiveObjectsChanged;
		}
        
		private void InteractiveObjectsChanged(object sender, EventArgs e)
		{
			OnChanged ();
		}
	}
}
