/*
 * Tracks the map being shown and a separate story map, and saves and restores both through the
 * save system. The constructor hooks the before-save event to write the values and the
 * state-update event to read them back, so an instance must exist before either event fires. At
 * runtime, LoadLocation is the only path that changes the values and raises the change events.
 */
using System;
using Common;
using Match3Museum;

namespace Assets.scripts._api.LocationMap {
	public class StoryLocationsModel : IStoryLocationsModel {
		public StoryLocationsModel(ISaveManager saveManager, IGameInitializator gameInitializator) {
			saveManager.BeforeSavingToRepository += HandleBeforeSave;
			gameInitializator.UpdateGameStateFromRepository += DoWhenUpdateGameState;
		}

		public event EventHandler<EventArgsGeneric<MapNames>> LocationChanged;
		public event EventHandler<EventArgsGeneric<MapNames>> StoryLocationChanged;
		public MapNames CurrentLocation { get; private set; }
		public MapNames StoryLocation { get; private set; }

		public void LoadLocation(MapNames map, LoadMapType loadType) {
			CurrentLocation = map;
			// The story map follows a load only when the user chose it or while the story map is
			// still general_museum; with story map X, an automatic load of Y changes only
			// CurrentLocation.
			if(loadType == LoadMapType.UserChoice || StoryLocation == MapNames.general_museum) {
				if(StoryLocation != map) {
					StoryLocation = map;
					OnStoryLocationChanged(new EventArgsGeneric<MapNames>(StoryLocation));
				}
			}
			OnLocationChanged(new EventArgsGeneric<MapNames>(map));
		}

		protected virtual void OnLocationChanged(EventArgsGeneric<MapNames> e) {
			EventHandler<EventArgsGeneric<MapNames>> handler = LocationChanged;
			if(handler != null) handler(this, e);
		}

		protected virtual void OnStoryLocationChanged(EventArgsGeneric<MapNames> e) {
			EventHandler<EventArgsGeneric<MapNames>> handler = StoryLocationChanged;
			if(handler != null) handler(this, e);
		}

		private void HandleBeforeSave(object sender, EventArgsGeneric<IDataRepository> e) {
			e.SomeObject.PutEnumAsString("current_location", CurrentLocation);
			e.SomeObject.PutEnumAsString("story_location", StoryLocation);
		}

		/// <summary>
		/// Restoring falls back to general_museum for each value and raises neither change event.
		/// </summary>
		private void DoWhenUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e) {
			CurrentLocation = e.SomeObject.GetEnum("current_location", MapNames.general_museum);
			StoryLocation = e.SomeObject.GetEnum("story_location", MapNames.general_museum);
		}
	}
}
