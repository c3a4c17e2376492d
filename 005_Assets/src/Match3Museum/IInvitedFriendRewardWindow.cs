/*
 * Window contract with only a money transform and an integer reward setter.
 */
namespace Match3Museum
{
	using UnityEngine;

    public interface IInvitedFriendRewardWindow
    {
        Transform MoneyTransform { get; }

        void SetReward(int rewardAmount);
    }
}
