using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Match3Museum;

namespace Common
{
    /// <summary>
    /// Unloads the loaded bundles that no longer fit the context and are not marked necessary.
    /// The timed events' manager is optional: until the events are bound, no event rule fits.
    /// </summary>
    public class UnloadUnusedResourcesCommand : Command
    {
        private readonly IResourcesManager _resourcesManager;
        private readonly ILocationMap _locationMap;
        private readonly INarrativeStatesModel _narrativeStatesModel;
        private readonly IGalleryFloorHolder _galleryFloorHolder;
        private readonly IImprovedCelebrationsManager _improvedCelebrationsManager;

        public UnloadUnusedResourcesCommand(IResourcesManager resourcesManager, ILocationMap locationMap, INarrativeStatesModel narrativeStatesModel,
            IGalleryFloorHolder galleryFloorHolder, IImprovedCelebrationsManager improvedCelebrationsManager)
        {
            _resourcesManager = resourcesManager;
            _locationMap = locationMap;
            _narrativeStatesModel = narrativeStatesModel;
            _galleryFloorHolder = galleryFloorHolder;
            _improvedCelebrationsManager = improvedCelebrationsManager;
        }

        public override void Do()
        {
            _resourcesManager.UnloadUnusedCollections(new LoadResourceContext(_locationMap.GetLoadedMapName(), _improvedCelebrationsManager,
                _narrativeStatesModel, _galleryFloorHolder));
            OnDone();
        }
    }
}
