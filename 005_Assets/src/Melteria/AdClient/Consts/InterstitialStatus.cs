/*
 * Tracks an interstitial's load progress; NotLoaded is the zero value and default.
 */
namespace Melteria.AdClient.Consts {
	public enum InterstitialStatus {
		NotLoaded,
		Loading,
		Loaded,
	}
}
