/*
 * Builds the gallery scene and tears it down. It instantiates the gallery prefab, creates one room
 * view model per room of the current floor, and wires up horizontal scrolling between pictures and
 * vertical scrolling between floors. CreateVisual must run before DestroyVisual or any member that
 * reads _galleryVisual, because it assigns that field and subscribes every handler that
 * DestroyVisual removes. Scroll blocking goes through a shared ScrollsLocker: drag, scenario,
 * level-loading, top-window and locked-floor events add or remove named locker types. A floor
 * change is never applied at once; it is queued as a command sequence scenario that locks input,
 * animates, rebuilds the rooms and unlocks again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Gallery.Floors;
using Assets.scripts.Common.Gallery.Visual.Floors;
using Assets.scripts.Common.Gallery.Visual.Lockers;
using Assets.scripts.Common.Gallery.Visual.Picture;
using Assets.scripts.Common.Gallery.Visual.Scroll;
using Assets.scripts.Common.HUD;
using Assets.scripts.Common.HUD.HudTransactions;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Locks;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Common;
using Match3;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual
{
    /// <summary>
    /// Acts as the IUILocker that is passed to _uiLockerModel when the HUD layer is locked during
    /// floor changes and room animations.
    /// </summary>
    public class GalleryLocationController : IGalleryLocationController, IUILocker
    {
        private readonly IResourcesManager _resourcesManager;
        private readonly IPoolManager _poolManager;
        private readonly IGalleryConfig _galleryConfig;
        private readonly ITouchInputController _touchInputController;
        private readonly IMasksConfig _masksConfig;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly IHudModel _hudModel;
        private readonly IGalleryPictureModel _galleryPictureModel;
        private readonly IUnlockedFloorsStorage _unlockedFloorsStorage;
        private readonly IUIManager _uiManager;
        private readonly IUILockerModel _uiLockerModel;
        private readonly IScenariosQueue _scenariosQueue;
        private readonly IScenariosLocker _scenariosLocker;
        private readonly ILevelDownloadingManager _levelDownloadingManager;

        /// <summary>
        /// Component of the instantiated prefab; null before CreateVisual and again after
        /// DestroyVisual.
        /// </summary>
        private IGalleryVisual _galleryVisual;
        private GameObject _galleryGameObject;
        /// <summary>
        /// Floor shown before the latest CurrentFloorChanged event; the event carries only the new
        /// floor, so this supplies the "from" floor for the change animation.
        /// </summary>
        private int _currentFloor;
        /// <summary>
        /// Position i here matches room i of the floor config and picture number i in
        /// _galleryPictureModel; the same list instance is rebuilt in place.
        /// </summary>
        private readonly List<IRoomViewModel> _viewModels = new List<IRoomViewModel>();
        /// <summary>
        /// Window opened for a locked floor; CheckCurrentFloorForLock closes it whenever this is
        /// non-null.
        /// </summary>
        private IWindow _lockedFloorWindow;

        private readonly IFloorsController _floorsController;
        private readonly IScrollsLocker _scrollsLocker;

        public GalleryLocationController(IResourcesManager resourcesManager, IPoolManager poolManager,
            IGalleryConfig galleryConfig, ITouchInputController touchInputController,
            IMasksConfig masksConfig, IGalleryFloorHolder floorHolder, IHudModel hudModel, IGalleryPictureModel galleryPictureModel,
            IUnlockedFloorsStorage unlockedFloorsStorage, IUIManager uiManager, IUILockerModel uiLockerModel,
            IScenariosQueue scenariosQueue, IScenariosLocker scenariosLocker,
            ILevelDownloadingManager levelDownloadingManager)
        {
            _resourcesManager = resourcesManager;
            _poolManager = poolManager;
            _galleryConfig = galleryConfig;
            _touchInputController = touchInputController;
            _masksConfig = masksConfig;
            _floorHolder = floorHolder;
            _hudModel = hudModel;
            _galleryPictureModel = galleryPictureModel;
            _unlockedFloorsStorage = unlockedFloorsStorage;
            _uiManager = uiManager;
            _uiLockerModel = uiLockerModel;
            _scenariosQueue = scenariosQueue;
            _scenariosLocker = scenariosLocker;
            _levelDownloadingManager = levelDownloadingManager;

            // Both come from the pool manager once, in the constructor, so they outlive each
            // CreateVisual/DestroyVisual cycle.
            _floorsController = _poolManager.Create<FloorsController>();
            _scrollsLocker = _poolManager.Create<ScrollsLocker>();
        }

        #region IGalleryLocationController implementation

        public void CreateVisual()
        {
            // The prefab must exist before UpdateRooms and SetParameters read _galleryVisual, and
            // UpdateRooms fills _viewModels before ScrollToItem indexes into it.
            CreateGalleryPrefab();
            UpdateRooms();

            _floorsController.CreateVisual();
            _floorsController.SetParameters(_galleryVisual.FloorsScrollParams);
            // Vertical movement limits; with FloorsCount 3, floor 0 allows only up, floor 2 allows
            // only down, and floor 1 allows both.
            _floorsController.MovingDownAllowed = _floorHolder.CurrentFloor > 0;
            _floorsController.MovingUpAllowed = _floorHolder.CurrentFloor < _floorHolder.FloorsCount - 1;

            _touchInputController.UnLockInput();

            // Each scroll is registered with the locker types that apply to it. LockedFloor
            // appears only in the picture scroll's list, and each scroll lists the other scroll's
            // drag-in-progress type.
            _scrollsLocker.ClearScrolls();
            _scrollsLocker.RegisterScroll(_floorsController,
                new List<ScrollLockerTypes> { ScrollLockerTypes.Scenario, ScrollLockerTypes.HorizontalScrollInProgress, ScrollLockerTypes.M3Loading, ScrollLockerTypes.TopWindow });
            _scrollsLocker.RegisterScroll(_galleryVisual,
                new List<ScrollLockerTypes> { ScrollLockerTypes.Scenario, ScrollLockerTypes.LockedFloor, ScrollLockerTypes.VerticalScrollInProgress, ScrollLockerTypes.M3Loading, ScrollLockerTypes.TopWindow });

            _floorsController.DragStarted += HandleVerticalScrollDragStarted;
            _floorsController.DragStopped += HandleVerticalScrollDragStopped;
            _galleryVisual.DragStarted += HandleHorizontalScrollDragStarted;
            _galleryVisual.DragStopped += HandleHorizontalScrollDragStopped;

            // Jumps at once to the stored picture; the index must be below the room count.
            // ScrolledToItem is subscribed only afterwards, so its handler is not attached during
            // this jump.
            _galleryVisual.ScrollToItem(_viewModels[_galleryPictureModel.CurrentPictureNumber], true);

            _galleryVisual.ScrolledToItem += HandleScrolledToPicture;
            _galleryVisual.EndScrollToItem += HandleEndTargetPictureChanged;

            _touchInputController.FingerDownEvent += HandleUserTouchStart;
            _touchInputController.FingerUpEvent += HandleUserTouchStop;

            // Seeded before subscribing, so the first HandleFloorChanged gets the correct starting
            // floor.
            _currentFloor = _floorHolder.CurrentFloor;
            _floorHolder.CurrentFloorChanged += HandleFloorChanged;

            _galleryPictureModel.TargetPictureChanged += HandleTargetPictureChanged;

            _unlockedFloorsStorage.FloorUnlocked += HandleFloorStorageUnlocked;

            _scenariosLocker.BusyStateChanged += HandleScenariosLockerBusyStateChanged;

            _levelDownloadingManager.LoadingStarted += HandleDownloadingStarted;
            _levelDownloadingManager.AfterLevelLoaded += HandleDownloadingFinished;

            _uiManager.TopWindowChanged += HandleTopWindowChanged;

            // Handlers react only to later changes, so the current top window and lock state are
            // applied here once.
            UpdateTopWindow();

            CheckCurrentFloorForLock();

            OnVisualCreated();
        }

        private void HandleTopWindowChanged(object sender, EventArgsGeneric<IWindow> e)
        {
            UpdateTopWindow();
        }

        private void UpdateTopWindow()
        {
            // Only the HUD or the locked-floor window on top leaves scrolls free of the TopWindow
            // locker; any other window adds it. A locked floor is covered by the LockedFloor
            // locker.
            if (_uiManager.GetTopWindow().TypeWindow == LogicAtomWindow.HUD ||
                _uiManager.GetTopWindow().TypeWindow == LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW)
            {
                _scrollsLocker.RemoveLocker(ScrollLockerTypes.TopWindow);
            }
            else
            {
                _scrollsLocker.AddLocker(ScrollLockerTypes.TopWindow);
            }
        }

        private void HandleFloorStorageUnlocked(object sender, EventArgsGeneric<int> e)
        {
            CheckCurrentFloorForLock();
        }

        private void CreateGalleryPrefab()
        {
            // The instance is placed at the origin with unit scale, and its rooms prefab is chosen
            // by the current floor.
            var prefab = _resourcesManager.LoadResource<GameObject>("Gallery_prefab");
            _galleryGameObject = UnityEngine.Object.Instantiate(prefab);

            _galleryGameObject.transform.localPosition = Vector3.zero;
            _galleryGameObject.transform.localScale = Vector3.one;

            _galleryVisual = _galleryGameObject.GetComponent<IGalleryVisual>();

            var floorData = _galleryConfig.GetFloorData(_floorHolder.CurrentFloor);
            _galleryVisual.CreateVisualRooms(floorData.RoomPrefabName);
        }

        private void CheckCurrentFloorForLock()
        {
            // Closes the previous window and drops its locker first, so repeated checks after an
            // unlock or a floor change don't stack windows; a still-locked floor gets a new window
            // and locker.
            if (_lockedFloorWindow != null)
            {
                _lockedFloorWindow.Close(LogicAtomWindowResult.Undefined);
                _scrollsLocker.RemoveLocker(ScrollLockerTypes.LockedFloor);
            }

            if (!_unlockedFloorsStorage.GetIsUnlocked(_floorHolder.CurrentFloor))
            {
                _lockedFloorWindow = _uiManager.CreateWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW);
                _scrollsLocker.AddLocker(ScrollLockerTypes.LockedFloor);
            }
        }

        private void DisposeViewModels()
        {
            // Each model is disposed and its RoomChangesStarted handler detached; the list is then
            // emptied so UpdateRooms and DestroyVisual start from nothing.
            foreach (var viewModel in _viewModels)
            {
                viewModel.Dispose();
                viewModel.RoomChangesStarted -= HandleViewModelAnimationsStarted;
            }

            _viewModels.Clear();
        }

        private void UpdateRooms()
        {
            DisposeViewModels();

            // Builds one view model per room from the current floor's config: picture sprite, mask
            // layer sprites and a material.
            var floorData = _galleryConfig.GetFloorData(_floorHolder.CurrentFloor);
            var roomsData = floorData.Rooms;
            for (var i = 0; i < roomsData.Count; i++)
            {
                var pictureDescription = roomsData[i].PictureDescription;
                var image = _resourcesManager.LoadResource<Sprite>(pictureDescription.PictureName);

                var mask = new List<Sprite>();
                var maskLayerIds = _masksConfig.GetMasksNamesByID(pictureDescription.MaskID);
                foreach (var id in maskLayerIds)
                {
                    // Mask names that load no sprite are skipped, so the mask list can be shorter
                    // than the name list or empty.
                    var maskLayer = _resourcesManager.LoadResource<Sprite>(id);
                    
                    if (maskLayer != null)
                    {
                        mask.Add(maskLayer);
                    }
                }

                // A new Material copy per room, so changes to one picture's material don't reach
                // the loaded asset or other rooms.
                var itemMaterial = new Material(_resourcesManager.LoadResource<Material>("GalleryPicturePiece"));

                var pictureInfo = new GalleryPictureInfo(image, pictureDescription.Width, pictureDescription.Height,
                    pictureDescription.ColumnsCount, pictureDescription.RowsCount, pictureDescription.Seed, mask, itemMaterial, pictureDescription.OutlineColor,
                    pictureDescription.CanBeObtainedForFree, pictureDescription.Price.FirstNonEmpty);

                // Room index i is passed in, which keeps view model order equal to room order in
                // the config.
                var roomViewModel = _poolManager.Create<RoomViewModel>(_galleryConfig.GetFloorData(_floorHolder.CurrentFloor).FloorImprovements, _floorHolder.CurrentFloor, i, pictureInfo);
                roomViewModel.RoomChangesStarted += HandleViewModelAnimationsStarted;
                _viewModels.Add(roomViewModel);
            }

            // Cast to IScrollItemViewModel in the same order, so scroll item positions equal
            // picture numbers.
            _galleryVisual.SetFloorViewModels(_viewModels
                .Select(vm => (IScrollItemViewModel)vm)
                .ToList());
        }

        public void DestroyVisual()
        {
            // Mirrors CreateVisual: view models are disposed and every handler is detached before
            // the prefab is destroyed.
            DisposeViewModels();

            _touchInputController.LockInput();

            _floorsController.DragStarted -= HandleVerticalScrollDragStarted;
            _floorsController.DragStopped -= HandleVerticalScrollDragStopped;
            _galleryVisual.DragStarted -= HandleHorizontalScrollDragStarted;
            _galleryVisual.DragStopped -= HandleHorizontalScrollDragStopped;

            _galleryVisual.ScrolledToItem -= HandleScrolledToPicture;
            _galleryPictureModel.TargetPictureChanged -= HandleTargetPictureChanged;
            _galleryVisual.EndScrollToItem -= HandleEndTargetPictureChanged;

            _touchInputController.FingerDownEvent -= HandleUserTouchStart;
            _touchInputController.FingerUpEvent -= HandleUserTouchStop;

            _floorHolder.CurrentFloorChanged -= HandleFloorChanged;

            _unlockedFloorsStorage.FloorUnlocked -= HandleFloorStorageUnlocked;

            _scenariosLocker.BusyStateChanged -= HandleScenariosLockerBusyStateChanged;

            _levelDownloadingManager.LoadingStarted -= HandleDownloadingStarted;
            _levelDownloadingManager.AfterLevelLoaded -= HandleDownloadingFinished;

            _uiManager.TopWindowChanged -= HandleTopWindowChanged;

            // After this, GetVisualItems, Camera and any queued floor-change step that uses
            // _galleryVisual need CreateVisual to run again first.
            UnityEngine.Object.Destroy(_galleryGameObject);
            _galleryVisual = null;
            _floorsController.DestroyVisual();
        }

        public List<IRoomViewModel> GetViewModels()
        {
            // Returns the live list, not a copy; its contents are replaced on every room rebuild.
            return _viewModels;
        }

        /// <summary>
        /// Raised at the end of each CreateVisual, once the rooms, scroll and subscriptions are
        /// ready.
        /// </summary>
        public event EventHandler VisualCreated;

        #endregion

        #region IUILocker implementation

        public List<IScrollableVisualItem> GetVisualItems()
        {
            // Delegates to the gallery visual, so this is valid only between CreateVisual and
            // DestroyVisual.
            return _galleryVisual.GetVisualItems();
        }

        #endregion

        #region ICameraHolder implementation

        public UnityEngine.Camera Camera
        {
            get { return _galleryVisual.Camera; }
        }

        #endregion

        #region IFloorHolder

        private void HandleFloorChanged(object sender, EventArgsGeneric<int> e)
        {
            // The stored floor is the "from" and the event value the "to"; updating afterwards
            // keeps a run such as 1→2 then 2→0 correct.
            ChangeFloor(_currentFloor, e.SomeObject);
            _currentFloor = e.SomeObject;
        }

        private void ChangeFloor(int from, int to)
        {
            // Only builds the steps; they run later, in order, when the scenario queue plays this
            // scenario at Level6 priority. Steps that read _floorHolder.CurrentFloor see the floor
            // at run time, not the "to" argument.
            var hudTransaction = new GalleryElevatorHudTransaction();

            var processingSequenceCommands = new ProcessingSequenceCommands();
            var oneActionCommand = new Action(() =>
            {
                // The HUD-layer UI lock added here is removed by the last step of the sequence.
                _uiLockerModel.AddLocker(this, UILockerLayer.Hud);
            });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(oneActionCommand));

            var lockTouch = new Action(() => { _touchInputController.LockInput(); });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(lockTouch));

            // The same hudTransaction instance is added here and removed after the new rooms are
            // shown.
            var addLoading = new Action(() => { _hudModel.AddTransaction(hudTransaction); });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(addLoading));

            // The Start animation plays before the old rooms are destroyed; the End animation
            // plays after the new rooms are built and scrolled to.
            processingSequenceCommands.AddCommand(_poolManager.Create<ChangeFloorAnimationCommand>(_floorsController, ChangeFloorAnimationCommand.AnimationType.Start, from, to));

            var destroyRoomsCommand = new Action(() =>
            {
                // View models are disposed before the visual rooms they feed are destroyed.
                DisposeViewModels();

                _galleryVisual.DestroyVisualRooms();
            });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(destroyRoomsCommand));

            // Runs after the old rooms are gone and before the new floor's rooms are created.
            processingSequenceCommands.AddCommand(_poolManager.Create<UnloadUnusedResourcesCommand>());
            processingSequenceCommands.AddCommand(_poolManager.Create<LoadAppropriateCollectionsCommand>());

            var createRoomsCommand = new Action(() =>
            {
                var newFloorData = _galleryConfig.GetFloorData(_floorHolder.CurrentFloor);
                _galleryVisual.CreateVisualRooms(newFloorData.RoomPrefabName);
            });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(createRoomsCommand));

            // The lock check runs after the new rooms prefab exists and before the view models are
            // rebuilt.
            var lockFloor = new Action(CheckCurrentFloorForLock);
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(lockFloor));

            var updateRoomsCommand = new Action(() =>
            {
                // Movement limits are recomputed for the new floor, as in CreateVisual.
                UpdateRooms();
                _floorsController.MovingDownAllowed = _floorHolder.CurrentFloor > 0;
                _floorsController.MovingUpAllowed = _floorHolder.CurrentFloor < _floorHolder.FloorsCount - 1;
            });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(updateRoomsCommand));
            
            // Immediate jump to the stored picture number, which must be below the new floor's
            // room count.
            var scrolOneActionCommand = new Action(() => { _galleryVisual.ScrollToItem(_viewModels[_galleryPictureModel.CurrentPictureNumber], true); });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(scrolOneActionCommand));

            var removeLoading = new Action(() => { _hudModel.RemoveTransaction(hudTransaction); });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(removeLoading));

            processingSequenceCommands.AddCommand(_poolManager.Create<ChangeFloorAnimationCommand>(_floorsController, ChangeFloorAnimationCommand.AnimationType.End, from, to));

            // Touch input and the HUD lock are released only after the End animation, so input
            // stays blocked for the whole change.
            var unlockTouch = new Action(() => { _touchInputController.UnLockInput(); });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(unlockTouch));

            var destroyLockerOneActionCommand = new Action(() =>
            {
                _uiLockerModel.RemoveLocker(this, UILockerLayer.Hud);
            });
            processingSequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(destroyLockerOneActionCommand));

            var scenario = _poolManager.Create<PlayCommandsSequenceScenario>(processingSequenceCommands);
            _scenariosQueue.AddScenario(new ExtendedScenario(scenario, new ScenarioPriority(UIQueuePriority.Level6)));
        }

        #endregion

        #region Touches listening

        /// <summary>
        /// Each scroll adds its own in-progress locker for the duration of a drag; the other scroll
        /// lists that type, as registered in CreateVisual.
        /// </summary>
        private void HandleVerticalScrollDragStopped(object sender, EventArgs e)
        {
            _scrollsLocker.RemoveLocker(ScrollLockerTypes.VerticalScrollInProgress);
        }

        private void HandleVerticalScrollDragStarted(object sender, EventArgs e)
        {
            _scrollsLocker.AddLocker(ScrollLockerTypes.VerticalScrollInProgress);
        }

        private void HandleHorizontalScrollDragStopped(object sender, EventArgs e)
        {
            _scrollsLocker.RemoveLocker(ScrollLockerTypes.HorizontalScrollInProgress);
        }

        private void HandleHorizontalScrollDragStarted(object sender, EventArgs e)
        {
            _scrollsLocker.AddLocker(ScrollLockerTypes.HorizontalScrollInProgress);
        }

        private void HandleEndTargetPictureChanged(object sender, EventArgs e)
        {
            // Passes the end of a visual scroll to the picture model.
            _galleryPictureModel.EndTargetPictureChanged();
        }

        private void HandleUserTouchStart(object sender, EventArgsGeneric<Vector3> e)
        {
            // Finger down and finger up bracket a picture-changing period in the model.
            _galleryPictureModel.StartPicturesChanging();
        }

        private void HandleUserTouchStop(object sender, EventArgs e)
        {
            _galleryPictureModel.StopPicturesChanging();
        }

        private void HandleScrolledToPicture(object sender, EventArgsGeneric<IScrollItemViewModel> e)
        {
            // Visual-to-model sync: the scrolled item's list position becomes the picture number;
            // FindIndex gives -1 if the item is not in _viewModels.
            _galleryPictureModel.CurrentPictureNumber = _viewModels.FindIndex(m => m == e.SomeObject);
        }

        private void HandleTargetPictureChanged(object sender, EventArgsGeneric<int> e)
        {
            // Model-to-visual sync with the flag false, unlike the true used for the jumps in
            // CreateVisual and ChangeFloor.
            _galleryVisual.ScrollToItem(_viewModels[e.SomeObject], false);
        }

        protected virtual void OnVisualCreated()
        {
            // Raised only when at least one handler is subscribed.
            if (VisualCreated != null) VisualCreated(this, EventArgs.Empty);
        }

        #endregion

        private void HandleViewModelAnimationsStarted(object sender, EventArgs e)
        {
            // For each room change, queues a scenario that locks the HUD layer, waits for that
            // room's animations and unlocks. The sender must be an IRoomViewModel, or the cast
            // throws.
            var lockerOneActionCommand = new Action(() =>
            {
                _uiLockerModel.AddLocker(this, UILockerLayer.Hud);
            });

            var unlockerOneActionCommand = new Action(() =>
            {
                _uiLockerModel.RemoveLocker(this, UILockerLayer.Hud);
            });

            var scenario = new CompositeScenario(new ScenarioId("gallery_room_animations"),
                new List<IScenarioCommand>
                {
                    _poolManager.Create<OneActionScenarioCommand>(lockerOneActionCommand),
                    _poolManager.Create<WaitGalleryRoomAnimationsScenarioCommand>((IRoomViewModel)sender),
                    _poolManager.Create<OneActionScenarioCommand>(unlockerOneActionCommand),
                });

            _scenariosQueue.AddScenario(new ExtendedScenario(scenario));
        }

        private void HandleScenariosLockerBusyStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            // True means the scenarios locker is busy, so scrolls get the Scenario locker until it
            // reports false.
            if (e.SomeObject)
            {
                _scrollsLocker.AddLocker(ScrollLockerTypes.Scenario);
            }
            else
            {
                _scrollsLocker.RemoveLocker(ScrollLockerTypes.Scenario);
            }
        }

        private void HandleDownloadingFinished(object sender, EventArgsGeneric<Dictionary<string, object>, string, LevelChainType> e)
        {
            // Loading start and level-loaded events bracket the M3Loading locker.
            _scrollsLocker.RemoveLocker(ScrollLockerTypes.M3Loading);
        }

        private void HandleDownloadingStarted(object sender, EventArgs e)
        {
            _scrollsLocker.AddLocker(ScrollLockerTypes.M3Loading);
        }
    }
}
