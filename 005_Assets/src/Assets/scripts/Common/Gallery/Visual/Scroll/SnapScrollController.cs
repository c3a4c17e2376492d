/*
 * Turns horizontal drags into camera movement along a strip of items and snaps to an item after
 * release. A small pool of visual items is built from a prefab, kept around the camera, and
 * rebound to models by wrapped index, so a long model list needs only a few objects. Drag handlers
 * set _acceleration. Each game-loop tick then either applies it, decays it, or smooth-damps the
 * camera to a target item. Awake takes its services from the first cached Fungus flowchart and
 * subscribes to input and tick events, and OnDestroy removes those subscriptions.
 */
#region using directives

using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Color = UnityEngine.Color;
using Object = UnityEngine.Object;

#endregion

namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    public class SnapScrollController : MonoBehaviour, IBlockedScroll
    {
        #region Constants

        /// <summary>
        /// World-unit tolerance on |x| for ending a scroll-to-item. It also serves as the default
        /// drag-start threshold.
        /// </summary>
        private const float ThresholdEndScrollToItem = 0.01f;

        #endregion

        #region Events

        public event EventHandler DragStarted;
        public event EventHandler DragStopped;
        public event EventHandler<EventArgsGeneric<IScrollItemViewModel>> ScrolledToItem;
        public event EventHandler EndScrollToItem;

        #endregion

        #region Service Fields

        [SerializeField] private string _templatePrefabName = "Room_0";
        [SerializeField] [Header("Service Fields")] private SnapScrollCamera _camera;
        /// <summary>
        /// When true, x is not clamped, so the camera can move past either end while item indices
        /// wrap around the model list.
        /// </summary>
        [SerializeField] private bool _cycleMode;

        #endregion
        #region Fields: External Services

        private Match3Museum.ITouchInputController _inputController;
        private IGameLoop _gameLoop;
        private IResourcesManager _resourcesManager;
        private ICoroutine _coroutine;
        private Assets.scripts.Common.Camera.IScreenBoundsHelper _screenBoundsHelper;

        #endregion

        #region Settings

        [SerializeField] [Header("Settings")] private int _visibleItemsCount = 3;
        /// <summary>
        /// Only x is read: it is the horizontal spacing between items and the divisor for the item
        /// index.
        /// </summary>
        [SerializeField] private Vector2 _itemScrollRect = new Vector2(202.6f, 101.3f);
        /// <summary>
        /// Normalized horizontal distance from the touch start that must be reached before a touch
        /// counts as a drag.
        /// </summary>
        [SerializeField] private float _minNormalizedScrollDistance = ThresholdEndScrollToItem;

        #endregion
        #region Settings: Speed

        [SerializeField] [Header("Speed")] private float _speedRate = 1.5f;
        [SerializeField] private float _decelerationRate = 25f;
        /// <summary>
        /// While not touched, an acceleration magnitude below this value stops the inertia and
        /// starts snapping.
        /// </summary>
        [SerializeField] private float _minAccelerationToBind = 4f;
        [SerializeField] private float _maxAcceleration = 30f;
        /// <summary>
        /// Combined with _speedRate, a pointer delta is scaled by 1.5 × 0.1667 ≈ 0.25 units per
        /// tick.
        /// </summary>
        [SerializeField] private float _swypeVelocityRate = 0.1667f;

        #endregion
        #region Fields: References

        private List<IScrollItemViewModel> _models = new List<IScrollItemViewModel>();
        private readonly List<IScrollableVisualItem> _viewItems = new List<IScrollableVisualItem>();
        
        #endregion

        #region Fields: Computable

        /// <summary>
        /// Set by SetViewModels: x ranges from 0 to (models − 1) × spacing, and y is pinned to 0.
        /// </summary>
        private Vector2 _leftDownExtremePoint;
        private Vector2 _rightUpExtremePoint;

        /// <summary>
        /// Shared by both SmoothDamp calls in HandleTick, so the velocity carries over from inertia
        /// decay into snapping.
        /// </summary>
        private Vector3 _currentVelocity;
        private Vector2 _acceleration;
        private Vector3 _lastPosition;
        private Vector3 _startScrollPosition;
        private bool _dragInProgress;
        private bool _userTouch;
        /// <summary>
        /// Index of the item under the camera, round(x / spacing). It can be negative in cycle
        /// mode.
        /// </summary>
        private int _currentItemStartIndex;
        private bool _scrollingToItem;
        /// <summary>
        /// -1 means no explicit target, so the camera snaps to the nearest pool item instead.
        /// </summary>
        private int _targetIndex = -1;

        #endregion

        #region IBlockedScroll Properties

        public bool Locked { get; private set; }

        #endregion

        #region Unity CallBacks

        private void Awake()
        {
            // The first cached flowchart must exist and provide all five interfaces, or the
            // subscriptions below fail.
            _inputController = Fungus.Flowchart.CachedFlowcharts[0].GetInterface<Match3Museum.ITouchInputController>();
            _gameLoop = Fungus.Flowchart.CachedFlowcharts[0].GetInterface<IGameLoop>();
            _resourcesManager = Fungus.Flowchart.CachedFlowcharts[0].GetInterface<IResourcesManager>();
            _coroutine = Fungus.Flowchart.CachedFlowcharts[0].GetInterface<ICoroutine>();
            _screenBoundsHelper = Fungus.Flowchart.CachedFlowcharts[0]
                .GetInterface<Assets.scripts.Common.Camera.IScreenBoundsHelper>();

            _inputController.DragStartEvent += HandleDragStart;
            _inputController.DragStopEvent += HandleDragStop;
            _inputController.DragUpdateEvent += HandleDrag;

            _gameLoop.Tick += HandleTick;
        }

        private void OnDestroy()
        {
            _inputController.DragStartEvent -= HandleDragStart;
            _inputController.DragStopEvent -= HandleDragStop;
            _inputController.DragUpdateEvent -= HandleDrag;

            _gameLoop.Tick -= HandleTick;
        }

        private void HandleTick(object sender, EventArgs e)
        {
            // While a finger is down, the snapping and decay branches are skipped and only the
            // drag-driven acceleration moves the camera.
            if (!_userTouch)
            {
                if (_acceleration.magnitude < _minAccelerationToBind)
                {
                    var target = GetTargetPosition();

                    UpdateCameraPosition(
                        Vector3.SmoothDamp(_camera.Position, target, ref _currentVelocity, Time.deltaTime * 10));

                    if (_scrollingToItem)
                        if (Mathf.Abs(Mathf.Abs(target.x) - Mathf.Abs(_camera.Position.x)) < ThresholdEndScrollToItem)
                        {
                            _scrollingToItem = false;
                            OnEndScrollToItem();
                        }

                    return;
                }

                // Acceleration decays toward zero over frames. Once it falls below
                // _minAccelerationToBind, the next tick switches to snapping.
                _acceleration = Vector3.SmoothDamp(_acceleration, Vector2.zero, ref _currentVelocity,
                    Time.deltaTime * _decelerationRate);
            }

            UpdateCameraPosition(_camera.Position + (Vector3)_acceleration);
        }

        private void HandleDrag(object sender,
            EventArgsGeneric<Vector3, Vector3, Vector3> e)
        {
            if (Locked || !_userTouch)
                return;

            if (!_dragInProgress)
            {
                // The first recognised movement must cover the threshold measured from where the
                // touch began, not from the previous event.
                var dragDelta = _screenBoundsHelper.Normalize(e.Object2 - _startScrollPosition).x;
                var normalizedDistance = Mathf.Abs(dragDelta);
                if (normalizedDistance >= _minNormalizedScrollDistance)
                {
                    _dragInProgress = true;
                    _targetIndex = -1;
                    // Setting this makes EndScrollToItem fire after the release snap settles.
                    _scrollingToItem = true;
                    OnDragStarted();
                }
            }

            if (!_dragInProgress)
                return;

            // Last minus current, so moving the finger left pushes the camera right. For example,
            // a 10-unit move gives about 2.5, clamped to ±30 on each axis.
            _acceleration = (_lastPosition - e.Object2) * _speedRate;
            _acceleration *= _swypeVelocityRate;
            _acceleration.x = Mathf.Clamp(_acceleration.x, -_maxAcceleration, _maxAcceleration);
            _acceleration.y = Mathf.Clamp(_acceleration.y, -_maxAcceleration, _maxAcceleration);

            // Updating the last position makes the next event use only the new delta.
            _lastPosition = e.Object2;
        }

        private void HandleDragStart(object sender, EventArgsGeneric<Vector3, bool> e)
        {
            if (Locked)
                return;

            _userTouch = true;
            _lastPosition = e.SomeFirstObject;
            _startScrollPosition = e.SomeFirstObject;
            // Zeroing the acceleration stops any running inertia as soon as a finger lands.
            _acceleration = Vector2.zero;
        }

        private void HandleDragStop(object sender, EventArgsGeneric<Vector3, Vector3> e)
        {
            // DragStopped fires only when the movement passed the threshold. This handler ignores
            // Locked so that touch state always resets.
            if (_dragInProgress)
                OnDragStopped();

            _dragInProgress = false;
            _userTouch = false;
        }

        #endregion

        #region Private Methods

        private Vector3 GetTargetPosition()
        {
            if (_viewItems.Count == 0)
                return _camera.Position;

            Vector3 targetPosition;

            // Pool slot i sits at (i + current − 1) × spacing, so the middle slot is the current
            // item only with three visible items. For example, with current index 2, target 5 and
            // spacing 202.6, the target is 405.2 + 3 × 202.6 = 1013.
            if (_targetIndex >= 0)
                targetPosition = _viewItems[_visibleItemsCount / 2].Position + Vector3.right *
                                                                             (_targetIndex - _currentItemStartIndex) *
                                                                             _itemScrollRect.x;
            else
            {
                // Without a target, the camera picks the pool item closest to it.
                targetPosition = _viewItems[0].Position;

                foreach (var viewItem in _viewItems)
                    if (Vector3.Distance(targetPosition, _camera.Position) >
                        Vector3.Distance(viewItem.Position, _camera.Position))
                        targetPosition = viewItem.Position;
            }

            // Keeps the camera's depth so only x and y are damped.
            targetPosition.z = _camera.Position.z;

            return targetPosition;
        }

        private void UpdateCameraPosition(Vector2 pos)
        {
            var tempPosition = _camera.Position;
            tempPosition.x = !_cycleMode ? Mathf.Clamp(pos.x, _leftDownExtremePoint.x, _rightUpExtremePoint.x) : pos.x;
            tempPosition.y = Mathf.Clamp(pos.y, _leftDownExtremePoint.y, _rightUpExtremePoint.y);
            _camera.Position = tempPosition;

            // For example, x = 310 with spacing 202.6 gives 1.53, which rounds to 2.
            var itemIndex = Mathf.RoundToInt(tempPosition.x / _itemScrollRect.x);
            // The pool is moved and rebound only when the item index changes, not on every frame.
            if (itemIndex != _currentItemStartIndex)
            {
                _currentItemStartIndex = itemIndex;
                UpdateScrollViewItemsPositions();
                UpdateScrollViewItems();
                if (_models.Count > 0)
                {
                    var focusedIndex = _currentItemStartIndex;
                    // Wraps negative indices. For example, -1 with 5 models becomes 4.
                    while (focusedIndex < 0)
                        focusedIndex += _models.Count;

                    focusedIndex %= _models.Count;
                    OnScrolledToItem(new EventArgsGeneric<IScrollItemViewModel>(_models[focusedIndex]));
                }
            }

            // Once the target index is reached, the target is cleared so later snaps go back to
            // the nearest item.
            if (_targetIndex >= 0 && itemIndex == _targetIndex)
                _targetIndex = -1;
        }
        
        #endregion

        #region IBlockedScroll

        public UnityEngine.Camera GetCamera()
        {
            return _camera.Camera;
        }

        #endregion

        #region SnapScrollController Methods

        public List<IScrollableVisualItem> GetVisualItems()
        {
            // Returns the live pool list, not a copy.
            return _viewItems;
        }

        public void CreateVisualRooms(string prefabName)
        {
            _templatePrefabName = prefabName;

            CreateScrollViewItems();

            // Places the camera at the clamped origin. If the index stays 0, no rebind happens
            // here.
            UpdateCameraPosition(Vector2.zero);
        }

        public void DestroyVisualRooms()
        {
            foreach (var item in _viewItems)
                item.Dispose();
            _viewItems.Clear();
            // SetViewModels stores the caller's list by reference, so this Clear also empties that
            // list.
            _models.Clear();
        }

        public void SetViewModels(List<IScrollItemViewModel> viewModels)
        {
            _models = viewModels;

            _leftDownExtremePoint = new Vector2(0, 0);
            // For example, 4 models with spacing 202.6 allow x from 0 to 607.8.
            _rightUpExtremePoint = new Vector2((viewModels.Count - 1) * _itemScrollRect.x, 0);
            UpdateScrollViewItems();
        }

        private void CreateScrollViewItems()
        {
            var prefab = _resourcesManager.LoadResource<GameObject>(_templatePrefabName);

            for (var i = 0; i < _visibleItemsCount; ++i)
            {
                // The prefab must carry a component implementing IScrollableVisualItem, since its
                // result is used without a null check.
                var mb = Object.Instantiate(prefab);
                mb.transform.localRotation = Quaternion.identity;
                mb.transform.parent = transform;

                var viewItem = mb.GetComponent<IScrollableVisualItem>();
                viewItem.SetDependencies(_coroutine, _camera.Camera);
                _viewItems.Add(viewItem);
            }

            UpdateScrollViewItemsPositions();
        }

        private void UpdateScrollViewItemsPositions()
        {
            // For example, with current index 4 and three items, the slots are 3, 4 and 5 times
            // the spacing.
            for (var i = 0; i < _viewItems.Count; ++i)
                _viewItems[i].Position = new Vector2((i + _currentItemStartIndex - 1) * _itemScrollRect.x, 0);
        }

        private void UpdateScrollViewItems()
        {
            if (_models.Count == 0)
                return;

            for (var i = 0; i < _viewItems.Count; ++i)
            {
                // Indices wrap even outside cycle mode. For example, with current index 0 and 5
                // models, the items show models 4, 0 and 1.
                var index = _currentItemStartIndex - 1 + i;
                while (index < 0)
                    index += _models.Count;

                index %= _models.Count;
                _viewItems[i].SetViewModel(_models[index]);
            }
        }

        public void LockScroll()
        {
            // Stops drags and inertia, but ticks keep running and snap the camera to the nearest
            // item while locked.
            _dragInProgress = false;
            _acceleration = Vector2.zero;
            Locked = true;
        }

        public void UnlockScroll()
        {
            Locked = false;
        }

        public void ResetScroll()
        {
            _dragInProgress = false;
            _acceleration = Vector2.zero;
        }

        public void ScrollToItem(IScrollItemViewModel targetModel, bool immediately = false)
        {
            _scrollingToItem = true;
            // Matches by reference. A model that isn't found gives -1, which falls back to
            // snapping to the nearest item.
            _targetIndex = _models.FindIndex(t => t == targetModel);

            if (immediately)
                UpdateCameraPosition(GetTargetPosition());
        }

        #endregion

        #region Virtual Events

        protected virtual void OnDragStarted()
        {
            DragStarted?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDragStopped()
        {
            DragStopped?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnScrolledToItem(EventArgsGeneric<IScrollItemViewModel> e)
        {
            ScrolledToItem?.Invoke(this, e);
        }

        protected virtual void OnEndScrollToItem()
        {
            EndScrollToItem?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
