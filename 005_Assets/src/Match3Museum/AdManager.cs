/*
 * Wraps the IronSource rewarded-video agent. The constructor subscribes to its availability and
 * reward events. ShowRewardVideo remembers the source before showing a video, and the reward
 * callback pays that source once and then forgets it. Availability depends only on ads being
 * enabled and a video being ready; the source string passed in does not change it.
 */
using System;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Rewarded videos through the IronSource agent. Only the video this manager showed is paid,
    /// to the source it was shown for.
    /// </summary>
    public class AdManager : IAdManager
    {
        /// <summary>
        /// Null while no video shown by this manager is waiting for its reward.
        /// </summary>
        private string _shownSource;

        public AdManager()
        {
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += HandleRewardedVideoAvailabilityChanged;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += HandleRewardedVideoAdRewarded;
        }

        public event EventHandler PayableStatusReceived;
        public event EventHandler RewardVideoStateChanged;
        public event EventHandler<EventArgsGeneric<string>> CustomSourceRvComplete;
        public event EventHandler<EventArgsGeneric<AdVideoSource>> ProcessRVComplete;

        public bool IsAdEnabled { get; private set; }

        public bool HasRewardVideo
        {
            get { return IronSource.Agent.isRewardedVideoAvailable(); }
        }

        public void LoadAdIdAndPayable()
        {
            // Turns ads on straight away and signals that the payable status arrived.
            IsAdEnabled = true;
            PayableStatusReceived?.Invoke(this, EventArgs.Empty);
        }

        public bool IsCustomVideoAvailable(string source)
        {
            return IsAdEnabled && HasRewardVideo;
        }

        public void ShowRewardVideo(string source)
        {
            if (!IsCustomVideoAvailable(source))
            {
                return;
            }
            // Stored before the agent shows the video so the reward callback can find which source
            // to pay.
            _shownSource = source;
            IronSource.Agent.showRewardedVideo();
        }

        public bool IsDoubleRewardAvailable()
        {
            return IsCustomVideoAvailable(AdVideoSource.AfterWin.ToString());
        }

        public void ShowVideoToDoubleRewardsAfterWin()
        {
            ShowRewardVideo(AdVideoSource.AfterWin.ToString());
        }

        private void HandleRewardedVideoAvailabilityChanged(bool available)
        {
            RewardVideoStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleRewardedVideoAdRewarded(IronSourcePlacement placement)
        {
            // Rewards for videos this manager did not show are ignored, and so is a second reward
            // for the same showing.
            if (_shownSource == null)
            {
                return;
            }
            var source = _shownSource;
            // Cleared before the events are raised, so a repeat callback or a handler that shows
            // another video cannot pay this source twice.
            _shownSource = null;
            CustomSourceRvComplete?.Invoke(this, new EventArgsGeneric<string>(source));
            // Every source raises CustomSourceRvComplete. Only a source string that parses as an
            // AdVideoSource name, such as AfterWin, also raises ProcessRVComplete.
            if (Enum.TryParse(source, out AdVideoSource videoSource))
            {
                ProcessRVComplete?.Invoke(this, new EventArgsGeneric<AdVideoSource>(videoSource));
            }
        }
    }
}
