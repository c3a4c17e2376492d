/*
 * Camera settings: an int base screen width and a float pixels-per-unit value.
 */
namespace Common {
	public interface ICameraConfig {
		int BaseScreenWidth { get; }
		float PixelsPerUnit { get; }
	}
}
