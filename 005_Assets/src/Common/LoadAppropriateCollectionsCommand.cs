using Match3Museum;

namespace Common
{
    /// <summary>
    /// Loads the bundles that fit the context of the loaded map and the mode in use.
    /// </summary>
    public class LoadAppropriateCollectionsCommand : Command
    {
        private readonly IResourcesManager _resourcesManager;
        private readonly IPoolManager _poolManager;
        private readonly ILocationMap _locationMap;

        public LoadAppropriateCollectionsCommand(IResourcesManager resourcesManager, IPoolManager poolManager, ILocationMap locationMap)
        {
            _resourcesManager = resourcesManager;
            _poolManager = poolManager;
            _locationMap = locationMap;
        }

        public override void Do()
        {
            _resourcesManager.LoadAppropriateCollections(_poolManager.Create<LoadResourceContext>(_locationMap.GetLoadedMapName()));
            OnDone();
        }
    }
}
