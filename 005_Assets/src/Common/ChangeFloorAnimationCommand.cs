/*
 * Runs one phase of a floor-change animation between two floor numbers as an asynchronous command.
 * Do subscribes to the matching finished event and starts either the start phase or the finish
 * phase. The command completes only when that event fires.
 */
using Assets.scripts.Common.Gallery.Visual.Floors;
using System;

namespace Common
{
    public class ChangeFloorAnimationCommand : Command
    {
        private readonly IFloorsController _floorController;
        private readonly AnimationType _type;
        private readonly int _from;
        private readonly int _to;

        /// <summary>
        /// Selects which controller call and which finished event Do uses.
        /// </summary>
        public enum AnimationType { Start, End }

        public ChangeFloorAnimationCommand(IFloorsController floorController, AnimationType type, int @from, int to)
        {
            _floorController = floorController;
            _type = type;
            _from = @from;
            _to = to;
        }

        public override void Do()
        {
            switch (_type)
            {
                case AnimationType.Start:
                    // Subscribing before starting also catches a finish that is raised during the
                    // start call itself.
                    _floorController.StartAnimationFinished += HandleAnimationFinished;
                    _floorController.StartChangeFloorAnimation(_from, _to);
                    break;
                case AnimationType.End:
                    _floorController.FinishAnimationFinished += HandleAnimationFinished;
                    _floorController.FinishChangeFloorAnimation(_from, _to);
                    break;
            }
        }

        /// <summary>
        /// Removing the handler from both events covers either phase, because removing a handler
        /// that was never added does nothing; it also keeps later animations from calling OnDone
        /// again.
        /// </summary>
        private void HandleAnimationFinished(object sender, EventArgs e)
        {
            _floorController.StartAnimationFinished -= HandleAnimationFinished;
            _floorController.FinishAnimationFinished -= HandleAnimationFinished;
            OnDone();
        }
    }
}
