/*
 * Names what a flying-reward animation was started for; its events pass it back.
 */
namespace Match3Museum
{
    public enum AnimationMoveHolderSource
    {
        MoneyAfterVideo,
        RewardsAfterM3Bats,
        RewardForBeingInvitedFriend,
        RewardsForGetSocialFriends
    }
}
