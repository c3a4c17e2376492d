/*
 * Horizontal placement choices; None is the zero value, so it is the default.
 */
namespace Melteria.AdClient.Consts {
	public enum HorizontalAlignment {
		None,
		Left,
		Right,
		Center,
	}
}
