/*
 * Creates an IUnlockableContent instance for a given content type.
 */
namespace Assets.scripts.Common.UnlockableContent {
	public interface IUnlockableContentFactory {
		IUnlockableContent BuildUnlockableContent(UnlockableContentTypes type);
	}
}
