/*
 * Bridges saved visibility state and scene objects: the controller owns which objects and
 * improvements are visible, while this manager holds the current map's InteractiveObjectVisual
 * components in _visuals and drives them. Showing writes the state to the controller, then queues
 * each still-inactive visual of that name on the loader; hiding only writes the state, and the
 * controller's Hidden event brings the visuals down. A map load replaces _visuals and queues the
 * visible ones, a map destroy empties it, and each visual's VisibleChanged is relayed with its
 * name as InteractiveVisibleChanged.
 */
using System;
using System.Linq;
using Common;
using Common.InteractiveObjects;
using Swaps.Interactive;

namespace Match3Museum
{
    /// <summary>
    /// Finds the interactive objects of each loaded map and shows through the loader those the
    /// controller holds visible; a bought improvement shows at once, a hidden object hides.
    /// </summary>
    public class InteractiveObjectManager : IInteractiveObjectManager
    {
        private readonly IInteractiveObjectsController _interactiveObjectsController;
        private readonly IInteractivesLoaderManager _loaderManager;
        private readonly ICameraController _cameraController;
        /// <summary>
        /// Empty rather than null, so queries before the first map load simply return false or
        /// nothing.
        /// </summary>
        private InteractiveObjectVisual[] _visuals = new InteractiveObjectVisual[0];

        public InteractiveObjectManager(ILocationMap locationMap, IInteractiveObjectsController interactiveObjectsController,
            IInteractivesLoaderManager loaderManager, ICameraController cameraController)
        {
            _interactiveObjectsController = interactiveObjectsController;
            _loaderManager = loaderManager;
            _cameraController = cameraController;
            locationMap.MapLoaded += HandleMapLoaded;
            locationMap.MapDestroyed += HandleMapDestroyed;
            _interactiveObjectsController.Bought += HandleBought;
            _interactiveObjectsController.Hidden += HandleHidden;
        }

        public event EventHandler<EventArgsGeneric<InteractiveObjectsNames, bool>> InteractiveVisibleChanged;
        public event EventHandler<EventArgsGeneric<InteractiveObjectsEvents, IInteractiveObjectVisual>> InteractiveEvent;

        public bool IsInteractiveObjectShown(InteractiveObjectsNames name)
        {
            return _visuals.Any(v => v.NameInteractive == name && v.IsVisible);
        }

        public bool IsInteractiveObjectThere(InteractiveObjectsNames name)
        {
            return _visuals.Any(v => v.NameInteractive == name);
        }

        public IInteractiveObjectVisual[] GetGroupInteractivesByNameGroup(string nameGroup)
        {
            // Compares the enum name's ToString with nameGroup, so a group is all visuals sharing
            // one name.
            return _visuals.Where(v => v.NameInteractive.ToString() == nameGroup).ToArray<IInteractiveObjectVisual>();
        }

        public void ShowInteractiveObject(InteractiveObjectsNames name, ShowInteractiveFlowTypes flowType, bool withSound, bool withSave, bool force)
        {
            _interactiveObjectsController.SetVisible(name, true, withSave);
            // Only inactive visuals are queued, so repeated calls do not reload ones already
            // shown.
            foreach (var visual in _visuals.Where(v => v.NameInteractive == name && !v.IsVisible))
            {
                _loaderManager.LoadAsync(visual, flowType, force);
            }
        }

        public void HideInteractiveObject(InteractiveObjectsNames name, bool withSave, bool force)
        {
            // Visuals are hidden later, when the controller raises Hidden into HandleHidden.
            _interactiveObjectsController.SetVisible(name, false, withSave);
        }

        public void ResetAll()
        {
            ResetInteractives(_visuals.Select(v => v.NameInteractive).ToArray());
        }

        /// <summary>
        /// Hides the shown objects of these names that their reset left invisible.
        /// </summary>
        public void ResetInteractives(InteractiveObjectsNames[] names)
        {
            // Acts only on visuals still active whose name the controller now reports invisible;
            // the controller's state is read at call time.
            foreach (var visual in _visuals.Where(v => names.Contains(v.NameInteractive) && v.IsVisible && !_interactiveObjectsController.IsVisible(v.NameInteractive)))
            {
                visual.Hide();
            }
        }

        private void HandleMapLoaded(object sender, EventArgsGeneric<ILocationVisual, MapNames> e)
        {
            _loaderManager.Reset();
            // Passing true includes inactive children, which hidden visuals are.
            _visuals = e.SomeFirstObject.Transform.GetComponentsInChildren<InteractiveObjectVisual>(true);
            foreach (var visual in _visuals)
            {
                visual.VisibleChanged += HandleVisibleChanged;
            }
            // The camera rect is given before any load is queued.
            _loaderManager.SetCameraRect(_cameraController.CameraRect);
            foreach (var visual in _visuals.Where(v => _interactiveObjectsController.IsVisible(v.NameInteractive)))
            {
                _loaderManager.LoadAsync(visual, ShowInteractiveFlowTypes.LocationLoading, false);
            }
        }

        private void HandleMapDestroyed(object sender, EventArgsGeneric<ILocationVisual, MapNames> e)
        {
            _loaderManager.Reset();
            _visuals = new InteractiveObjectVisual[0];
        }

        private void HandleBought(object sender, EventArgsGeneric<InteractiveObjectsNames, int> e)
        {
            // The bought index is checked, e.g. an object whose config lists improvements shows
            // only if this index is bought and the name is not hidden.
            if (_interactiveObjectsController.IsVisible(e.SomeFirstObject, e.SomeSecondObject))
            {
                ShowInteractiveObject(e.SomeFirstObject, ShowInteractiveFlowTypes.Quests, true, false, false);
            }
        }

        private void HandleHidden(object sender, EventArgsGeneric<InteractiveObjectsNames> e)
        {
            foreach (var visual in _visuals.Where(v => v.NameInteractive == e.SomeObject))
            {
                visual.Hide();
            }
        }

        private void HandleVisibleChanged(object sender, EventArgsGeneric<bool> e)
        {
            // The sender is the visual itself, so its name travels with the new visibility.
            InteractiveVisibleChanged?.Invoke(this, new EventArgsGeneric<InteractiveObjectsNames, bool>(((IInteractiveObjectVisual)sender).NameInteractive, e.SomeObject));
        }
    }
}
