/*
 * Chooses the camera plane: XY for 2D side-scrolling, or XZ for top-down.
 */
namespace Match3Museum
{
	public enum CameraPlaneAxes
	{
		XY_2D_SIDESCROLL,
		XZ_TOP_DOWN
	}
}
