using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Match3Museum;

namespace Common
{
    /// <summary>
    /// Loads the bundles that fit the context of the loaded map and the mode in use.
    /// The timed events' manager is optional: until the events are bound, no event rule fits.
    /// </summary>
    public class LoadAppropriateCollectionsCommand : Command
    {
        private readonly IResourcesManager _resourcesManager;
        private readonly ILocationMap _locationMap;
        private readonly INarrativeStatesModel _narrativeStatesModel;
        private readonly IGalleryFloorHolder _galleryFloorHolder;
        private readonly IImprovedCelebrationsManager _improvedCelebrationsManager;

        public LoadAppropriateCollectionsCommand(IResourcesManager resourcesManager, ILocationMap locationMap, INarrativeStatesModel narrativeStatesModel,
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
            _resourcesManager.LoadAppropriateCollections(new LoadResourceContext(_locationMap.GetLoadedMapName(), _improvedCelebrationsManager,
                _narrativeStatesModel, _galleryFloorHolder));
            OnDone();
        }
    }
}
