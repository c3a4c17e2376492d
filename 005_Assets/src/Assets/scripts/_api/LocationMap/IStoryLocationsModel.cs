/*
 * Tracks two map locations, the current one and the story one, and gives each its own change
 * event. LoadLocation takes the target map and a load type.
 */
using Common;
using System;

namespace Assets.scripts._api.LocationMap {
	public interface IStoryLocationsModel {
		event EventHandler<EventArgsGeneric<MapNames>> LocationChanged;
		event EventHandler<EventArgsGeneric<MapNames>> StoryLocationChanged;

		void LoadLocation(MapNames map, Match3Museum.LoadMapType loadType);
		MapNames CurrentLocation { get; }
		MapNames StoryLocation { get; }
	}
}
