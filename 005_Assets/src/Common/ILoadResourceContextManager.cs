/*
 * Reports whether any collections are still to be loaded.
 */
namespace Common {
	public interface ILoadResourceContextManager {
		bool HasCollectionsToLoad();
	}
}
