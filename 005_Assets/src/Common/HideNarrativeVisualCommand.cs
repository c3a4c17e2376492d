/*
 * Hides the narrative visual and completes only once the controller raises VisualHidden.
 */
using System;
using Assets.scripts.Common.States.Narrative;

namespace Common
{
    public class HideNarrativeVisualCommand : Command
    {
        private readonly INarrativeStatesController _controller;

        public HideNarrativeVisualCommand(INarrativeStatesController controller)
        {
            _controller = controller;
        }

        public override void Do()
        {
            // Subscribing before HideVisual also catches the event if it is raised during that
            // call.
            _controller.VisualHidden += HandleVisualHidden;
            _controller.HideVisual();
        }

        private void HandleVisualHidden(object sender, EventArgs e)
        {
            // Unsubscribing first keeps a later VisualHidden from completing this command again.
            _controller.VisualHidden -= HandleVisualHidden;
            
            OnDone();
        }
    }
}
