/*
 * Enumerates the five ad formats, from banners to reward videos.
 */
namespace Melteria.AdClient.Consts {
	public enum AdType {
		Banner,
		Interstitial,
		MoreApps,
		OfferWall,
		RewardVideo,
	}
}
