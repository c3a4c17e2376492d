/*
 * Declares where a reward video is requested from, and an interface that maps that source to an ad
 * placement string.
 */
using UnityEngine;

namespace Match3Museum
{
    public enum AdVideoSource
    {
		MoneyShop = 0, 
        AfterWin,
        FewTurns,
        Spin,
        CustomEventSource,
        None
    }
    
    public interface IAdPlacementConfig
    {
        string GetAdPlacement(AdVideoSource ingamePlacement, string customIngameSource);
    }
}
