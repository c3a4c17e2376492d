/*
 * Audio channel kinds, with BackgroundChannel as the only kind besides Unknown (0).
 */
namespace Assets.scripts._ipml.Audio {
	public enum AudioChannelTypes {
		Unknown,
		BackgroundChannel
	}
}
