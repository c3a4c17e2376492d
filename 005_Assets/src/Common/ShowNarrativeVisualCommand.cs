/*
 * Shows the narrative controller's visual and completes the command once the controller reports
 * VisualShown.
 */
namespace Common
{
    using System;
    using Assets.scripts.Common.States.Narrative;

    public class ShowNarrativeVisualCommand : Command
    {
        private readonly INarrativeStatesController _controller;

        public ShowNarrativeVisualCommand(INarrativeStatesController controller)
        {
            _controller = controller;
        }

        public override void Do()
        {                    
            // Subscribing before ShowVisual catches the event even if it is raised during that
            // call.
            _controller.VisualShown += HandleVisualShown;
            _controller.ShowVisual();
        }

        private void HandleVisualShown(object sender, EventArgs e)
        {
            // Unsubscribing first keeps later VisualShown events from calling OnDone again.
            _controller.VisualShown -= HandleVisualShown;
            OnDone();
        }
    }
}
