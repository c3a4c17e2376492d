/*
 * Gallery chain control with only two calls, Enable and Disable.
 */
namespace Assets.scripts.Common.States.Narrative {
	public interface IGalleryChainManager {
		void Enable();
		void Disable();
	}
}
