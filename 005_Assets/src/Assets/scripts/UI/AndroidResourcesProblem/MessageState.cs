/*
 * Seven message result values, from OK (0) through CLOSED (6).
 */
namespace Assets.scripts.UI.AndroidResourcesProblem {
	public enum MessageState {
		OK,
		YES,
		NO,
		RATED,
		REMIND,
		DECLINED,
		CLOSED
	}
}
