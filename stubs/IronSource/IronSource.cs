// Stand-in for the IronSource ad-network SDK for Unity (a vendor SDK; its native side is not rebuilt):
// no ad is ever loaded or shown. A rewarded video is available only after the host calls
// SetRewardedVideoAvailable(true), and a shown video rewards only when the host calls CompleteRewardedVideo.
using System;

public class IronSource
{
    private static readonly IronSource s_Agent = new IronSource();
    private bool _rewardedVideoAvailable;

    public static IronSource Agent
    {
        get { return s_Agent; }
    }

    /// <summary>The placement of the rewarded video on screen, null when none is shown.</summary>
    public string ShownPlacement { get; private set; }

    public bool isRewardedVideoAvailable()
    {
        return _rewardedVideoAvailable;
    }

    public void showRewardedVideo(string placementName = "DefaultRewardedVideo")
    {
        if (_rewardedVideoAvailable && ShownPlacement == null)
        {
            ShownPlacement = placementName;
        }
    }

    /// <summary>Host call: the network has (or no longer has) a rewarded video ready.</summary>
    public void SetRewardedVideoAvailable(bool available)
    {
        _rewardedVideoAvailable = available;
        IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(available);
    }

    /// <summary>Host call: the user watched the shown video to its end; the network rewards it and closes it.</summary>
    public void CompleteRewardedVideo()
    {
        if (ShownPlacement == null)
        {
            return;
        }
        ShownPlacement = null;
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement());
    }
}

public class IronSourceEvents
{
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    internal static void RaiseRewardedVideoAvailabilityChanged(bool available)
    {
        onRewardedVideoAvailabilityChangedEvent?.Invoke(available);
    }

    internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
    }
}

public class IronSourcePlacement
{
}
