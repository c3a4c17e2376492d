/*
 * Tracks bundle names through Initialize, add and remove calls and a membership query.
 */
namespace Assets.scripts.Common.ResourcesManager
{
    public interface INecessaryBundlesStorage
    {
        void Initialize();
        void AddBundle(string bundleName);
        void RemoveBundle(string bundleName);
        bool HasBundle(string bundleName);
    }
}
