/*
 * Turns vertical touch drags into gallery floor changes and shows their progress on an elevator
 * effect view. CreateVisual must run first: it instantiates the effect view and subscribes the
 * drag start, update and stop handlers, which DestroyVisual later removes. Drag handling also
 * expects SetParameters to have been called. While a drag runs, the update handler measures the
 * normalized vertical offset and raises DragStarted once the offset passes the minimum distance.
 * The stop handler then moves the holder's current floor by one if the offset reached the maximum
 * distance, and otherwise resets. Locking ignores new drags and hides the effect.
 */
using System;
using Common;
using UnityEngine;
using Match3;
using Assets.scripts.Common.Camera;
using Match3Museum;
namespace Assets.scripts.Common.Gallery.Visual.Floors {
	public class FloorsController : IFloorsController, IBlockedScroll {
		private readonly IResourcesManager _resourcesManager;
		private readonly IUIRoot _uiRoot;
		private readonly IGalleryFloorHolder _galleryFloorHolder;
		private readonly IScreenBoundsHelper _screenBoundsHelper;
		private readonly ITouchInputController _inputController;

		private ChangeFloorEffect _changeFloorView;

		private FloorsScrollParams _parameters;
		/// <summary>
		/// Signed vertical offset from the last accepted update, normalized by the screen helper;
		/// its sign follows Object2 minus Object1.
		/// </summary>
		private float _normalizedSwypeDistance;
		/// <summary>
		/// True only once the offset has passed the minimum distance and DragStarted has been
		/// raised.
		/// </summary>
		private bool _dragInProgress;
		/// <summary>
		/// True from a drag start while unlocked until the drag stops or the scroll is reset;
		/// updates and stops are ignored without it.
		/// </summary>
		private bool _dragStarted;

		public FloorsController(IResourcesManager resourcesManager, ITouchInputController inputController, IUIRoot uiRoot,
			IGalleryFloorHolder galleryFloorHolder, IScreenBoundsHelper screenBoundsHelper) {
			_resourcesManager = resourcesManager;
			_inputController = inputController;
			_uiRoot = uiRoot;
			_galleryFloorHolder = galleryFloorHolder;
			_screenBoundsHelper = screenBoundsHelper;
		}

		public event EventHandler DragStarted;
		public event EventHandler DragStopped;
		public event EventHandler StartAnimationFinished;
		public event EventHandler FinishAnimationFinished;

		public bool MovingUpAllowed { private get; set; }
		public bool MovingDownAllowed { private get; set; }
		public bool Locked { get; private set; }

		/// <summary>
		/// Example with a maximum of 0.2: an offset of 0.25 lowers CurrentFloor by one, -0.25
		/// raises it by one, and 0.1 resets. If the scroll was locked mid-drag, the floor stays
		/// unchanged.
		/// </summary>
		private void HandleStopDrag(object sender, EventArgsGeneric<Vector3, Vector3> e) {
			if (!_dragStarted) {
				return;
			}

			if (!Locked) {
				if (_normalizedSwypeDistance >= _parameters.MaxNormalizedScrollDistance) {
					_galleryFloorHolder.CurrentFloor -= 1;
				} else if (_normalizedSwypeDistance <= -_parameters.MaxNormalizedScrollDistance) {
					_galleryFloorHolder.CurrentFloor += 1;
				} else {
					ResetScrollInternal();
				}
			}

			// After the reset branch, both flags are already cleared and DragStopped has been
			// raised once, so this check cannot raise it a second time.
			if (_dragInProgress) {
				OnDragStopped();
			}
			_dragInProgress = false;
			_dragStarted = false;
		}

		public void ResetScroll() {
			ResetScrollInternal();
		}

		/// <summary>
		/// Raises DragStopped whenever a drag had started, even one that never passed the minimum
		/// distance.
		/// </summary>
		private void ResetScrollInternal() {
			_changeFloorView.SetProgress(0f);
			_changeFloorView.SetEnabled(false);

			_dragInProgress = false;
			if (_dragStarted) {
				_dragStarted = false;
				OnDragStopped();
			}
		}

		private void HandleStartDrag(object sender, EventArgsGeneric<Vector3, bool> e) {
			if (Locked) {
				return;
			}
			_dragStarted = true;
			_normalizedSwypeDistance = 0f;
			_changeFloorView.SetMovingDirection(ChangeFloorEffect.MovingDirection.Unknown);
		}

		private void HandleUserDrag(object sender, EventArgsGeneric<Vector3, Vector3, Vector3> e) {
			if (Locked || !_dragStarted) {
				return;
			}

			// An update in a disallowed direction is dropped entirely, so the progress and offset
			// from the previous update are kept.
			if (!MovingDownAllowed && e.Object2.y > e.Object1.y) {
				return;
			}

			if (!MovingUpAllowed && e.Object2.y < e.Object1.y) {
				return;
			}

			var swypeDistance = _screenBoundsHelper.Normalize(e.Object2 - e.Object1).y;
			float invDistance = Mathf.Abs(swypeDistance);

			// Example with a minimum of 0.05: an offset of 0.03 keeps the effect hidden, while
			// 0.06 enables it and raises DragStarted. The flag ensures this happens only once per
			// drag.
			if (!_dragInProgress && invDistance >= _parameters.MinNormalizedScrollDistance) {
				_dragInProgress = true;
				_changeFloorView.SetEnabled(true);
				OnDragStarted();
			}
			
			if (!_dragInProgress) {
				return;
			}

			// Progress is the absolute offset divided by the maximum, clamped to 0..1; with a
			// maximum of 0.2, an offset of -0.1 gives 0.5.
			var normalizedScrollDistance =
				Mathf.Max(0, invDistance / _parameters.MaxNormalizedScrollDistance);
			normalizedScrollDistance = Mathf.Min(1, normalizedScrollDistance);
			_changeFloorView.SetProgress(normalizedScrollDistance);
			_normalizedSwypeDistance = swypeDistance;
		}

		public void DestroyVisual() {
			_inputController.DragUpdateEvent -= HandleUserDrag;
			_inputController.DragStartEvent -= HandleStartDrag;
			_inputController.DragStopEvent -= HandleStopDrag;
			
			// The view field is null afterwards, so every member that touches the view needs
			// CreateVisual to run again.
			UnityEngine.Object.Destroy(_changeFloorView.gameObject);
			_changeFloorView = null;
		}

		public void LockScroll() {
			Locked = true;
			_changeFloorView.SetEnabled(false);
		}

		public void UnlockScroll() {
			Locked = false;
		}

		public void SetParameters(FloorsScrollParams parameters) {
			_parameters = parameters;
		}

		/// <summary>
		/// The view takes a floor number one higher than the index, and the direction is Down when
		/// from is not above to. The handler unsubscribes itself, so StartAnimationFinished fires
		/// once per call.
		/// </summary>
		public void StartChangeFloorAnimation(int from, int to) {
			// in ascending increasing of floor number
			_changeFloorView.SetCurrentFloor(from + 1);
			_changeFloorView.SetMovingDirection(
				from <= to ? ChangeFloorEffect.MovingDirection.Down : ChangeFloorEffect.MovingDirection.Up);

			EventHandler animationFinished = null;
			animationFinished = (sender, args) => {
				_changeFloorView.AnimationFinished -= animationFinished;
				OnStartAnimationFinished();
			};
			_changeFloorView.AnimationFinished += animationFinished;
			_changeFloorView.StartChangeFloorAnimations();
		}

		/// <summary>
		/// Shows the target floor as to + 1. The self-removing handler raises
		/// FinishAnimationFinished once, when the view's animation ends.
		/// </summary>
		public void FinishChangeFloorAnimation(int from, int to) {
			_changeFloorView.SetCurrentFloor(to + 1);

			EventHandler animationFinished = null;
			animationFinished = (sender, args) => {
				_changeFloorView.AnimationFinished -= animationFinished;
				OnFinishAnimationFinished();
			};
			_changeFloorView.AnimationFinished += animationFinished;
			_changeFloorView.FinishChangeFloorAnimations();
		}

		public void CreateVisual() {
			var prefab = _resourcesManager.LoadResource<GameObject>("ElevatorEffect");
			GameObject go = UnityEngine.Object.Instantiate(prefab);
			// Puts the effect under the overlay, then resets its scale and local position so it
			// sits at the overlay's origin.
			_uiRoot.Attach(go.transform, _uiRoot.OverlayTransform);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			_changeFloorView = go.GetComponent<ChangeFloorEffect>();

			_inputController.DragUpdateEvent += HandleUserDrag;
			_inputController.DragStartEvent += HandleStartDrag;
			_inputController.DragStopEvent += HandleStopDrag;
		}

		protected virtual void OnStartAnimationFinished() {
			EventHandler handler = StartAnimationFinished;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnFinishAnimationFinished() {
			EventHandler handler = FinishAnimationFinished;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnDragStarted() {
			EventHandler handler = DragStarted;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnDragStopped() {
			EventHandler handler = DragStopped;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Drag thresholds: the update handler compares the absolute offset with the minimum, and the
	/// stop handler compares the signed offset with plus or minus the maximum.
	/// </summary>
	[Serializable]
	public class FloorsScrollParams {
		[UnityEngine.Header(@"1 - screen width")]
		[UnityEngine.SerializeField]
		private float _minNormalizedScrollDistance;
		[UnityEngine.Header(@"1 - screen height")]
		[UnityEngine.SerializeField]
		private float _maxNormalizedScrollDistance;

		public float MinNormalizedScrollDistance {
			get { return _minNormalizedScrollDistance; }
		}

		public float MaxNormalizedScrollDistance {
			get { return _maxNormalizedScrollDistance; }
		}
	}
}
