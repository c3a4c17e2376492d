/*
 * Floor scroll arrow kinds, Left or Right, with Unknown as 0.
 */
namespace Assets.scripts._ipml.UI.Gallery {
	public enum FloorScrollArrowTypes {
		Unknown,
		Left,
		Right
	}
}
