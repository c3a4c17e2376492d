/*
 * Scenario command that completes once the given room has no changes in progress: it finishes at
 * once if none are active, and otherwise waits for RoomChangesFinished.
 */
using Assets.scripts.Common.Gallery.Visual.Scroll;
using System;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    class WaitGalleryRoomAnimationsScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly IRoomViewModel _roomViewModel;

        public WaitGalleryRoomAnimationsScenarioCommand(IRoomViewModel roomViewModel)
        {
            _roomViewModel = roomViewModel;
        }

        public override void Execute()
        {
            if(!_roomViewModel.ActiveChangesInProgress)
            {
                Finish();
                return;
            }

            _roomViewModel.RoomChangesFinished += HandleAnimationsFinished;
        }

        private void HandleAnimationsFinished(object sender, EventArgs e)
        {
            // Unsubscribing first stops the command from finishing again on a later round of room
            // changes.
            _roomViewModel.RoomChangesFinished -= HandleAnimationsFinished;
            Finish();
        }
    }
}
