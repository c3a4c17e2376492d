/*
 * Lists ad event kinds: cached, shown, clicked, closed and failed.
 */
namespace Melteria.AdClient.Consts {
	public enum AdEventType {
		Cached,
		Showed,
		Clicked,
		Closed,
		Failed,
	}
}
