using Match3Museum;

namespace Common
{
    /// <summary>
    /// Unloads the loaded bundles that no longer fit the context and are not marked necessary.
    /// </summary>
    public class UnloadUnusedResourcesCommand : Command
    {
        private readonly IResourcesManager _resourcesManager;
        private readonly IPoolManager _poolManager;
        private readonly ILocationMap _locationMap;

        public UnloadUnusedResourcesCommand(IResourcesManager resourcesManager, IPoolManager poolManager, ILocationMap locationMap)
        {
            _resourcesManager = resourcesManager;
            _poolManager = poolManager;
            _locationMap = locationMap;
        }

        public override void Do()
        {
            _resourcesManager.UnloadUnusedCollections(_poolManager.Create<LoadResourceContext>(_locationMap.GetLoadedMapName()));
            OnDone();
        }
    }
}
