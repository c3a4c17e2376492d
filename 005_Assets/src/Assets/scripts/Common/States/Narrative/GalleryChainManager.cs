/*
 * Keeps the narrative chain in step with the gallery floor while enabled. Enable sets the chain
 * for the current floor at once and then subscribes to floor changes, so each later change picks
 * the chain again from the objectives config. Disable only removes that subscription and leaves
 * the last chain in place.
 */
using System;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.Gallery;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.States.Narrative
{
    public class GalleryChainManager : IGalleryChainManager
    {
        private readonly INarrativeChainHolder _narrativeChainHolder;
        private readonly IGalleryObjectivesConfig _galleryObjectivesConfig;
        private readonly IGalleryFloorHolder _galleryFloorHolder;
        
        public GalleryChainManager(INarrativeChainHolder narrativeChainHolder, IGalleryObjectivesConfig galleryObjectivesConfig, IGalleryFloorHolder galleryFloorHolder)
        {
            _narrativeChainHolder = narrativeChainHolder;
            _galleryObjectivesConfig = galleryObjectivesConfig;
            _galleryFloorHolder = galleryFloorHolder;
        }

        public void Disable()
        {
            _galleryFloorHolder.CurrentFloorChanged -= DoWhenCurrentFloorChanged;
        }

        public void Enable()
        {
            StoryChainType storyChainType = _galleryObjectivesConfig.GetChainTypeForFloor(_galleryFloorHolder.CurrentFloor);
            _narrativeChainHolder.SetCurrentChain(storyChainType);
            // Subscribing after the initial set means the chain is right even if the floor never
            // changes; calling Enable twice without Disable adds the handler twice.
            _galleryFloorHolder.CurrentFloorChanged += DoWhenCurrentFloorChanged;
        }
        
        private void DoWhenCurrentFloorChanged(object sender, EventArgsGeneric<Int32> e)
        {
            // Reads the holder's property rather than e; the two agree because the holder raises
            // this event after storing the new floor.
            StoryChainType storyChainType = _galleryObjectivesConfig.GetChainTypeForFloor(_galleryFloorHolder.CurrentFloor);
            _narrativeChainHolder.SetCurrentChain(storyChainType);
        }
    }
}
