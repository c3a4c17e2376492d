/*
 * Declares a referral manager with Init, an IsActive flag, UI display, and loading and checking of
 * ReferredUser lists. Its events are Inited, ReferredUsersGot with a list and a CurrencyItem,
 * ReferredUsersLoadingError, and InviteSent with a string. It also exposes two CurrencyItem
 * rewards, HasReward, grants for inviters and for the invited, a count of new invited friends, and
 * two window state checks.
 */
using System;
using System.Collections.Generic;
using Common;
using GetSocialSdk.Core;

namespace Match3Museum
{
    public interface IGetSocialManager
    {
        event EventHandler Inited;
        event EventHandler<EventArgsGeneric<List<ReferredUser>, CurrencyItem>> ReferredUsersGot;
        event EventHandler ReferredUsersLoadingError;
        event EventHandler<EventArgsGeneric<string>> InviteSent;
        
        void Init();
        CurrencyItem RewardForBeingInvitedFriend { get; }
        CurrencyItem Reward { get; }
        bool IsActive { get; }
        void ShowGetSocialUi();
        void CheckReferredUsers();
        void CheckReferralData();
        void LoadReferredUsers();
        List<ReferredUser> GetCurrentReferredUserList();
        CurrencyItem GetCurrentReward();
        int GetNewInvitedFriendsAmount();
        bool HasReward { get; }
        void AddRewardForFriends();
        void AddRewardForBeingInvited();
        void CheckInviteFriendsWindowState();
        void CheckInvitedFriendRewardWindowState();
    }
}
