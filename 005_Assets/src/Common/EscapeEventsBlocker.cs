/*
 * Named blockers for escape events, with GDPR set to 0 explicitly.
 */
namespace Common {
	public enum EscapeEventsBlocker {
		GDPR = 0,
		DontGiveUp
	}
}
