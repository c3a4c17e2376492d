/*
 * Window contract with a money transform, friend-count init and reward setter.
 */
namespace Match3Museum
{
	using UnityEngine;

    public interface IInviteFriendsRewardWindow
    {
        Transform MoneyTransform { get; }

        void Init(int amountOfNewFriends);

        void SetReward(int rewardAmount);
    }
}
