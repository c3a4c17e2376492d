/*
 * Unlockable content kinds, with Gallery as the only kind besides Unknown (0).
 */
namespace Assets.scripts.Common.UnlockableContent {
	public enum UnlockableContentTypes {
		Unknown,
		Gallery
	}
}
