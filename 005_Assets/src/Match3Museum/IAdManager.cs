using System;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Rewarded videos of the ad network. A video shown for a source is paid through
    /// CustomSourceRvComplete with that source once the network reports it watched.
    /// </summary>
    public interface IAdManager
    {
        event EventHandler PayableStatusReceived;
        event EventHandler RewardVideoStateChanged;
        event EventHandler<EventArgsGeneric<string>> CustomSourceRvComplete;
        event EventHandler<EventArgsGeneric<AdVideoSource>> ProcessRVComplete;

        bool IsAdEnabled { get; }
        bool HasRewardVideo { get; }

        void LoadAdIdAndPayable();

        bool IsCustomVideoAvailable(string source);

        void ShowRewardVideo(string source);

        bool IsDoubleRewardAvailable();

        void ShowVideoToDoubleRewardsAfterWin();
    }
}
