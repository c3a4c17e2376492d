/*
 * Builds a map's scene object, path-finding grid and camera bounds from the locations config, and
 * records the map as the story model's current location. LoadMap calls Destroy first, so only one
 * visual and grid exist at a time. Create just reloads whatever location the story model holds.
 * Progress and in-progress events bracket the build, and MapLoaded then AfterMapLoaded fire only
 * after loading has finished.
 */
using System;
using Assets.scripts._api.LocationMap;
using Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Match3Museum
{
    /// <summary>
    /// Loads a map from the locations config: its visual, its tile map for the path solver and the
    /// camera's bounds; the loaded map becomes the current location of the story model, which the
    /// save keeps.
    /// </summary>
    public class LocationMap : ILocationMap
    {
        private readonly ILocationsConfig _locationsConfig;
        private readonly IStoryLocationsModel _storyLocationsModel;
        private readonly ICameraController _cameraController;
        private readonly IMobileTouchCamera _mobileTouchCamera;
        /// <summary>
        /// Null while no map is loaded; IsLoaded and Transform both test it.
        /// </summary>
        private LocationVisual _visual;
        /// <summary>
        /// Reset to MapNames.none by Destroy.
        /// </summary>
        private MapNames _loadedMap;

        public LocationMap(ILocationsConfig locationsConfig, IStoryLocationsModel storyLocationsModel,
            ICameraController cameraController, IMobileTouchCamera mobileTouchCamera)
        {
            _locationsConfig = locationsConfig;
            _storyLocationsModel = storyLocationsModel;
            _cameraController = cameraController;
            _mobileTouchCamera = mobileTouchCamera;
        }

        public event EventHandler<EventArgsGeneric<ILocationVisual, MapNames>> MapLoaded;
        public event EventHandler<EventArgsGeneric<ILocationVisual, MapNames>> AfterMapLoaded;
        public event EventHandler<EventArgsGeneric<ILocationVisual, MapNames>> MapDestroyed;
        public event EventHandler<EventArgsGeneric<bool>> InProgressStateChanged;
        public event EventHandler<EventArgsGeneric<float>> ProgressChanged;

        public bool IsInProgress { get; private set; }

        /// <summary>
        /// Null when no map is loaded, so callers must check before use.
        /// </summary>
        public Transform Transform => _visual != null ? _visual.Transform : null;

        public IMap<INodeWalkable, TypeOfTile> Map { get; private set; }

        public MapNames GetLoadedMapName()
        {
            return _loadedMap;
        }

        public bool IsLoaded()
        {
            return _visual != null;
        }

        public void Create()
        {
            // Reloads the location the story model already holds; LoadMap then writes the same
            // name back to it.
            LoadMap(_storyLocationsModel.CurrentLocation);
        }

        public void LoadMap(MapNames mapName)
        {
            SetInProgress(true);
            // Clears any previous map first; its MapDestroyed handlers see the old visual and name
            // before they are dropped.
            Destroy();
            var location = _locationsConfig.GetLocationByName(mapName);
            _visual = new GameObject(mapName.ToString()).AddComponent<LocationVisual>();
            _visual.Build(location);
            Map = CreateMap(location);
            _loadedMap = mapName;
            _storyLocationsModel.LoadLocation(mapName, LoadMapType.UserChoice);
            SetCameraBounds(location);
            // Progress is reported as a single jump to 1, since the whole build runs synchronously
            // inside this call.
            ProgressChanged?.Invoke(this, new EventArgsGeneric<float>(1f));
            SetInProgress(false);

            // Both events share one args object and fire after IsInProgress is back to false.
            var args = new EventArgsGeneric<ILocationVisual, MapNames>(_visual, mapName);
            MapLoaded?.Invoke(this, args);
            AfterMapLoaded?.Invoke(this, args);
        }

        public void Destroy()
        {
            if (_visual == null)
            {
                return;
            }
            // Raised before the object is destroyed, so handlers can still reach the visual;
            // Unity's Object.Destroy itself takes effect at the end of the frame.
            MapDestroyed?.Invoke(this, new EventArgsGeneric<ILocationVisual, MapNames>(_visual, _loadedMap));
            Object.Destroy(_visual.gameObject);
            _visual = null;
            Map = null;
            _loadedMap = MapNames.none;
        }

        private void SetInProgress(bool inProgress)
        {
            IsInProgress = inProgress;
            InProgressStateChanged?.Invoke(this, new EventArgsGeneric<bool>(inProgress));
        }

        /// <summary>
        /// Node (x, y) stands at the centre of its tile, projected to the iso plane.
        /// </summary>
        private static IMap<INodeWalkable, TypeOfTile> CreateMap(Location location)
        {
            // One node per tile in row-major order, with index i = y * countTilesX + x; with
            // countTilesX 4, index 6 is x 2, y 1.
            var nodes = new IMapNode<TypeOfTile>[location.countTilesX * location.countTilesY];
            for (var i = 0; i < nodes.Length; i++)
            {
                int x = i % location.countTilesX, y = i / location.countTilesX;
                // Tile centre in pixels, scaled to world units by pixelsPerUnit, shifted by the
                // offset, then projected to iso. With tileWidth 100, tileHeight 50 and
                // pixelsPerUnit 100, tile (2, 1) gives (2.5, 0.75) plus the offset before
                // projection.
                var position = HelpersUtils.TwoDToIso(new Vector3((x + 0.5f) * location.tileWidth, (y + 0.5f) * location.tileHeight) / location.pixelsPerUnit + location.offset);
                // Tiles whose index is listed in walls become walls; every other tile is empty.
                nodes[i] = new MyPathNode(0, location.walls.Contains(i) ? TypeOfTile.wall : TypeOfTile.empty, x, y, i, position);
            }
            var map = new Map<INodeWalkable>();
            map.Initialize(location.tileWidth, location.tileHeight, location.countTilesX, location.countTilesY, location.pixelsPerUnit, location.offset, nodes);
            return map;
        }

        /// <summary>
        /// The camera's centre stays over the tile grid: its left, right, bottom and top corners.
        /// </summary>
        private void SetCameraBounds(Location location)
        {
            // Grid size in world units, on the same scale CreateMap uses for node positions.
            var size = new Vector3(location.countTilesX * location.tileWidth, location.countTilesY * location.tileHeight) / location.pixelsPerUnit;
            // Min x comes from corner (0, size.y) and max x from (size.x, 0); min y comes from the
            // offset itself and max y from offset + size.
            var left = HelpersUtils.TwoDToIso(location.offset + new Vector3(0f, size.y));
            var right = HelpersUtils.TwoDToIso(location.offset + new Vector3(size.x, 0f));
            _mobileTouchCamera.BoundaryMin = new Vector2(left.x, HelpersUtils.TwoDToIso(location.offset).y);
            _mobileTouchCamera.BoundaryMax = new Vector2(right.x, HelpersUtils.TwoDToIso(location.offset + size).y);
            // Runs once the touch camera already holds the new map's bounds.
            _cameraController.Initialize(Camera.main);
            _cameraController.ResetCameraBoundaries();
        }
    }
}
