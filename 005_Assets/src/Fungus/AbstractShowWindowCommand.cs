/*
 * Base for flowchart commands that give the conditions manager a window-opening action, guarded by
 * a composite condition that needs the HUD on top and no level loading. The flowchart continues
 * only when the opened window closes.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Common;
using Match3Museum;

namespace Fungus
{
	public abstract class AbstractShowWindowCommand : Command
	{
		protected AbstractShowWindowCommand()
		{
		}

		protected void ShowWindowInternal(LogicAtomWindow window, Dictionary<TypeOfParam, object> parameters, bool isModal)
		{
		    var uiManager = GetFlowchart().GetInterface<IUIManager>();
		    var conditionsManager = GetFlowchart().GetInterface<IConditionsManager>();
            var poolManager = GetFlowchart().GetInterface<IPoolManager>();

 
		    // Order matters to MultiplePopupCondition: the loading check is listened to only while
		    // the HUD condition passes.
		    conditionsManager.AddAction(poolManager.Create<MultiplePopupCondition>(new List<IScenarioCondition>()
		    {
                poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                poolManager.Create<NoLoadingLevelCondition>()
		    }), 
                () => {IWindow w = uiManager.CreateWindow(window, parameters, 0, isModal);
                w.CloseWindow += HandleWindowClosed;
		    });
        }

		/// <summary>
		/// Unsubscribing first means a later close of the same window object cannot continue this
		/// command a second time.
		/// </summary>
		private void HandleWindowClosed (object sender, EventArgs e)
		{
			((IWindow)sender).CloseWindow -= HandleWindowClosed;
            Continue();
		}
        
    }
}
