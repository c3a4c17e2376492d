/*
 * Answers whether the currently loaded map still has resource collections to load, by building a
 * load context for that map name from the pool and asking the resources manager.
 */
using Match3Museum;

namespace Common
{
  public class LoadResourceContextManager : ILoadResourceContextManager
  {
    private readonly IPoolManager              _poolManager;
    private readonly IResourcesManager         _resourcesManager;
    private readonly ILocationMap             _locationMap;

    public LoadResourceContextManager(
      IPoolManager poolManager,
      IResourcesManager resourcesManager,
      ILocationMap locationMap)
    {
      _poolManager = poolManager;
      _resourcesManager = resourcesManager;
      _locationMap = locationMap;
    }

    public bool HasCollectionsToLoad()
    {
      // A new context is requested from the pool on every call.
      return _resourcesManager.HasCollectionsToLoad(_poolManager.Create<LoadResourceContext>(_locationMap.GetLoadedMapName()));
    }
  }
}
