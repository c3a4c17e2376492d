using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The loaded museum map: MapLoaded and then AfterMapLoaded follow each load; MapDestroyed
    /// comes while the map loaded before is still there, just before it goes; it is in progress while a map loads.
    /// </summary>
    public interface ILocationMap : Assets.scripts.Common.States.IActionWithProgress
    {
        event EventHandler<EventArgsGeneric<ILocationVisual, MapNames>> MapLoaded;
        event EventHandler<EventArgsGeneric<ILocationVisual, MapNames>> AfterMapLoaded;
        event EventHandler<EventArgsGeneric<ILocationVisual, MapNames>> MapDestroyed;

        Transform Transform { get; }

        IMap<INodeWalkable, TypeOfTile> Map { get; }

        MapNames GetLoadedMapName();

        bool IsLoaded();

        void LoadMap(MapNames mapName);

        /// <summary>
        /// Loads the current story location.
        /// </summary>
        void Create();

        void Destroy();
    }
}
