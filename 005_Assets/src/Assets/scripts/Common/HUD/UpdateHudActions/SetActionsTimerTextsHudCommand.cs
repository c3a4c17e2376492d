/*
 * HUD command that keeps a list of in-progress actions and, when Do runs, passes it to the HUD
 * view to set the action timer texts.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class SetActionsTimerTextsHudCommand : BaseUpdateHudCommand
    {
        private readonly List<ActionInProgress> _actions;

        /// <summary>
        /// The list is stored by reference, so any changes made to it before Do runs are what the
        /// view receives.
        /// </summary>
        public SetActionsTimerTextsHudCommand(IHud hudView, List<ActionInProgress> actions) : base(hudView)
        {
            _actions = actions;
        }

        public override void Do()
        {
            _hudView.SetActionTimerTexts(_actions);
        }
    }
}
