using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;

namespace Common
{
    /// <summary>
    /// What the load-resource rules look at: the loaded map, the celebrations, the story state and
    /// the gallery floor.
    /// </summary>
    public class LoadResourceContext
    {
        public LoadResourceContext(MapNames mapName, IImprovedCelebrationsManager improvedCelebrationsManager,
            INarrativeStatesModel narrativeStatesModel, IGalleryFloorHolder galleryFloorHolder)
        {
            MapName = mapName;
            ImprovedCelebrationsManager = improvedCelebrationsManager;
            NarrativeStatesModel = narrativeStatesModel;
            GalleryFloorHolder = galleryFloorHolder;
        }

        public MapNames MapName { get; private set; }

        public IImprovedCelebrationsManager ImprovedCelebrationsManager { get; private set; }

        public INarrativeStatesModel NarrativeStatesModel { get; private set; }

        public IGalleryFloorHolder GalleryFloorHolder { get; private set; }
    }
}
