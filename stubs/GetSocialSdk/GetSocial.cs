// Stand-in for the GetSocial SDK (a vendor SDK; its service is not rebuilt): Init starts it at
// once. The friends who installed the game through the player's invites are those the host adds
// (AddReferredUser); the invite the game was installed from is the one the host sets
// (SetReferralData). The invites view draws nothing.
using System;
using System.Collections.Generic;

namespace GetSocialSdk.Core
{
    public class GetSocialError
    {
        public GetSocialError(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public class CustomReferralData : Dictionary<string, string>
    {
    }

    public class ReferralData
    {
        public ReferralData(string token, string referrerUserId, bool isGuaranteedMatch, Dictionary<string, string> linkParams)
        {
            Token = token;
            ReferrerUserId = referrerUserId;
            IsGuaranteedMatch = isGuaranteedMatch;
            LinkParams = linkParams;
        }

        public string Token { get; }
        public string ReferrerUserId { get; }
        public bool IsGuaranteedMatch { get; }
        public Dictionary<string, string> LinkParams { get; }
    }

    public class ReferredUser
    {
        public ReferredUser(CustomReferralData customReferralData, string id, string displayName, string avatarUrl, Dictionary<string, string> identities, DateTime installationDate, string installationChannel)
        {
            Id = id;
            DisplayName = displayName;
            InstallationDate = installationDate;
            InstallationChannel = installationChannel;
        }

        public string Id { get; }
        public string DisplayName { get; }
        public DateTime InstallationDate { get; }
        public string InstallationChannel { get; }
    }

    public static class GetSocial
    {
        private static readonly List<ReferredUser> ReferredUsers = new List<ReferredUser>();
        private static readonly List<Action> InitializedCallbacks = new List<Action>();
        private static ReferralData _referralData;

        public static bool IsInitialized { get; private set; }

        public static void WhenInitialized(Action callback)
        {
            if (IsInitialized)
            {
                callback();
                return;
            }
            InitializedCallbacks.Add(callback);
        }

        public static void Init(string appId)
        {
            IsInitialized = true;
            var callbacks = InitializedCallbacks.ToArray();
            InitializedCallbacks.Clear();
            Array.ForEach(callbacks, c => c());
        }

        public static void GetReferredUsers(Action<List<ReferredUser>> onSuccess, Action<GetSocialError> onFailure)
        {
            onSuccess(new List<ReferredUser>(ReferredUsers));
        }

        public static void GetReferralData(Action<ReferralData> onSuccess, Action<GetSocialError> onFailure)
        {
            onSuccess(_referralData);
        }

        /// <summary>Host call: a friend installed the game through the player's invite.</summary>
        public static void AddReferredUser(string id, string displayName, DateTime installationDate, string channel)
        {
            ReferredUsers.Add(new ReferredUser(new CustomReferralData(), id, displayName, string.Empty, new Dictionary<string, string>(), installationDate, channel));
        }

        /// <summary>Host call: the game was installed from a friend's invite (null: from none).</summary>
        public static void SetReferralData(ReferralData referralData)
        {
            _referralData = referralData;
        }
    }
}

namespace GetSocialSdk.Ui
{
    using GetSocialSdk.Core;

    public class InvitesViewBuilder
    {
        public InvitesViewBuilder SetInviteCallbacks(Action<string> onComplete, Action<string> onCancel, Action<string, GetSocialError> onFailure)
        {
            return this;
        }

        /// <summary>No view is drawn, so no invite is ever sent.</summary>
        public bool Show()
        {
            return true;
        }
    }

    public static class GetSocialUi
    {
        public static InvitesViewBuilder CreateInvitesView()
        {
            return new InvitesViewBuilder();
        }
    }
}
