/*
 * Loads a story location through the injected model, using the map name and load type fixed at
 * construction, and signals completion as soon as LoadLocation returns.
 */
using Assets.scripts._api.LocationMap;
using Common;
using Zenject;

namespace Match3Museum {
    public class SwitchStoryLocationCommand : Command {
        readonly IStoryLocationsModel _storyLocationsModel;
        readonly MapNames _mapName;
        readonly LoadMapType _loadMapType;

        /// <summary>
        /// Zenject supplies all three constructor arguments, so the map name and load type must be
        /// available to the container.
        /// </summary>
        [Inject]
        public SwitchStoryLocationCommand(IStoryLocationsModel storyLocationsModel, MapNames mapName, LoadMapType loadMapType) {
            _storyLocationsModel = storyLocationsModel;
            _mapName = mapName;
            _loadMapType = loadMapType;
        }

        public override void Do() {
            _storyLocationsModel.LoadLocation(_mapName, _loadMapType);
            OnDone();
        }


    }
}
