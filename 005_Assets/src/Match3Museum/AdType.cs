/*
 * Lists ad formats, from banner (0) to reward video (4).
 */
using UnityEngine;

namespace Match3Museum
{
    public enum AdType
    {
        Banner = 0,
        Interstitial = 1,
        MoreApps = 2,
        OfferWall = 3,
        RewardVideo = 4
    }
}
