/*
 * Command that refreshes the invite-friends window state and the invited-friend reward window
 * state, loads referred users, and then reports completion.
 */
using Common;
using Zenject;

namespace Match3Museum
{
	public class CheckInviteFriendsStateCommand: Command
	{
		private readonly IGetSocialManager _getSocialManager;
		[Inject]
		public CheckInviteFriendsStateCommand(IGetSocialManager getSocialManager)
		{
			_getSocialManager = getSocialManager;
		}

		public override void Do()
		{
			_getSocialManager.CheckInviteFriendsWindowState();
			_getSocialManager.CheckInvitedFriendRewardWindowState();
			_getSocialManager.LoadReferredUsers();
			// Completion is signalled as soon as the three calls above return.
			OnDone();
		}
	}
}
