/*
 * Loads an interactive object's visual, either normally or forced. It also exposes Reset, a flag
 * and an event for whether the needed objects are loaded, and setters for the camera rectangle and
 * the working status.
 */
using System;

using UnityEngine;

namespace Assets.scripts._api.InteractiveObject.Loader {
	public interface IShowInteractiveLoader {
		void Load(Match3Museum.IInteractiveObjectVisual interactive, bool force);
		void Reset();

		event EventHandler<global::Common.EventArgsGeneric<bool>> NecessaryObjectsLoadedStateChanged;
		bool IsNecessaryObjectsLoaded { get; }

		void SetCameraRect(Rect cameraPosition);
		void SetWorkingStatus(bool isWorking);
	}
}
