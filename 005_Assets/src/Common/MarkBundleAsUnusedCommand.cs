/*
 * Removes one bundle, by name, from the necessary-bundles storage and completes within Do.
 */
using Assets.scripts.Common.ResourcesManager;

namespace Common
{
    public class MarkBundleAsUnusedCommand : Command
    {
        private readonly INecessaryBundlesStorage _necessaryBundlesStorage;
        private readonly string _bundleName;

        public MarkBundleAsUnusedCommand(INecessaryBundlesStorage necessaryBundlesStorage, string bundleName)
        {
            _necessaryBundlesStorage = necessaryBundlesStorage;
            _bundleName = bundleName;
        }

        public override void Do()
        {
            // The name is passed unchanged, and nothing here checks that the bundle is present.
            _necessaryBundlesStorage.RemoveBundle(_bundleName);
            OnDone();
        }
    }
}
