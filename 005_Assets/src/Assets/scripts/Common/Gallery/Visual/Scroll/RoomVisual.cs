/*
 * Shows one gallery room as a scroll item and keeps it in step with an IRoomViewModel. OnEnable
 * caches the child interactive visuals, the picture and the buy button, and SetDependencies passes
 * the camera and coroutine runner down to them. SetViewModel applies the model's current state and
 * subscribes to its change events; ClearViewModel removes those subscriptions again. Each show or
 * hide of an interactive is wrapped by StartRoomChanges and FinishRoomChanges on the model, and
 * the finish call is triggered by the visual's own Shown or Hidden event.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Visual.Picture;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    public class RoomVisual : MonoBehaviourScrollableVisualItem
    {
        private IRoomViewModel _roomViewModel;

        private readonly List<IGalleryInteractiveObjectVisual>
            _interactiveObjectVisuals = new List<IGalleryInteractiveObjectVisual>();

        private IPictureVisual _pictureVisual;

        private IPictureButtonVisual _pictureButtonVisual;

        private void OnEnable()
        {
            // Inactive children are included, so hidden interactives and pictures are still found.
            // The list overload refills _interactiveObjectVisuals each time the object is enabled.
            GetComponentsInChildren(true, _interactiveObjectVisuals);
            _pictureVisual = GetComponentInChildren<IPictureVisual>(true);
            _pictureButtonVisual = GetComponentInChildren<IPictureButtonVisual>(true);
        }

        public override void Dispose()
        {
            // Unsubscribes from the model before disposing the picture, so a piece or done event
            // cannot reach a picture that has already been disposed.
            ClearViewModel();
            _pictureVisual.Dispose();
            base.Dispose();
        }

        public override void SetDependencies(ICoroutine coroutine, UnityEngine.Camera worldCamera)
        {
            base.SetDependencies(coroutine, worldCamera);

            // Only the first Canvas found among the children receives the world camera.
            GetComponentInChildren<Canvas>(true).worldCamera = worldCamera;

            foreach (IGalleryInteractiveObjectVisual visual in _interactiveObjectVisuals)
            {
                visual.Init(coroutine);
            }
        }

        public Transform GetPicturePieceTransform(int index)
        {
            return _pictureVisual.GetPieceTransform(index);
        }

        public override void SetViewModel(IScrollItemViewModel viewModel)
        {
            // Clearing first drops the old model's handlers and the button click handler, so
            // switching models never leaves the item listening to two models or adding the click
            // handler twice.
            ClearViewModel();

            _roomViewModel = viewModel as IRoomViewModel;

            // With a model of the wrong type, the item stays cleared and has no subscriptions.
            if (_roomViewModel == null)
            {
                Debug.LogError("Use RoomViewModel for RoomVisual scroll item");
                return;
            }

            foreach (KeyValuePair<string, bool> pair in _roomViewModel.InteractivesStatus)
            {
                SetInteractiveEnabled(pair.Key, pair.Value);
            }

            _pictureVisual.UpdatePicture(_roomViewModel.Picture);

            foreach (KeyValuePair<int, bool> pair in _roomViewModel.PicturePiecesStatus)
            {
                _pictureVisual.SetActivePiece(pair.Key, pair.Value);
            }

            _roomViewModel.InteractiveChanged += HandleInteractivesChanged;
            _roomViewModel.PicturePieceChanged += HandlePicturePieceChanged;
            _roomViewModel.PictureDone += HandlePictureDone;

            _pictureButtonVisual.OnClick += HandleBuyPictureButtonOnClick;
            // The buy button shows only for pictures that are neither free nor already collected.
            // HandlePicturePieceChanged rechecks this whenever a piece changes.
            _pictureButtonVisual.SetActive(
                !_roomViewModel.Picture.CanBeObtainedForFree && !_roomViewModel.IsPictureCollected
            );
            _pictureButtonVisual.SetText(_roomViewModel.Picture.Price.Amount.ToString());
        }

        private void ClearViewModel()
        {
            if (_roomViewModel != null)
            {
                _roomViewModel.InteractiveChanged -= HandleInteractivesChanged;
                _roomViewModel.PicturePieceChanged -= HandlePicturePieceChanged;
                _roomViewModel.PictureDone -= HandlePictureDone;
            }

            _roomViewModel = null;

            // This runs even when no model was set, so it relies on OnEnable having already found
            // _pictureButtonVisual.
            _pictureButtonVisual.OnClick -= HandleBuyPictureButtonOnClick;
        }

        private void HandleInteractivesChanged(object sender, EventArgsGeneric<string, bool> e)
        {
            // SomeFirstObject carries the interactive name and SomeSecondObject its new visible
            // state.
            if (e.SomeSecondObject)
            {
                ShowInteractive(e.SomeFirstObject);
            }
            else
            {
                HideInteractive(e.SomeFirstObject);
            }
        }

        private void HandlePicturePieceChanged(object sender, EventArgsGeneric<int, bool> e)
        {
            _pictureVisual.SetActivePiece(e.SomeFirstObject, e.SomeSecondObject);

            _pictureButtonVisual.SetActive(
                !_roomViewModel.Picture.CanBeObtainedForFree && !_roomViewModel.IsPictureCollected
            );
        }

        private void SetInteractiveEnabled(string interactiveId, bool enabledStatus)
        {
            foreach (IGalleryInteractiveObjectVisual visual in _interactiveObjectVisuals)
            {
                // Every visual whose name matches is updated, not just the first one.
                if (visual.InteractiveName.Equals(interactiveId))
                {
                    visual.SetEnabled(enabledStatus);
                }
            }
        }

        private void ShowInteractive(string interactiveId)
        {
            foreach (IGalleryInteractiveObjectVisual visual in _interactiveObjectVisuals)
            {
                if (visual.InteractiveName.Equals(interactiveId))
                {
                    IGalleryInteractiveObjectVisual shownVisual = visual;
                    // The visual and model are captured in locals so the handler finishes the
                    // change on the same model that started it, even if SetViewModel swaps models
                    // before the animation ends. The handler removes itself, so it runs only once.
                    IRoomViewModel shownRoomViewModel = _roomViewModel;
                    EventHandler shown = null;
                    shown = (sender, args) =>
                    {
                        shownVisual.Shown -= shown;
                        shownRoomViewModel.FinishRoomChanges(shownVisual.InteractiveName);
                    };
                    // Subscribing before StartRoomChanges and Show means a Shown event raised
                    // synchronously inside Show is still caught.
                    shownVisual.Shown += shown;
                    _roomViewModel.StartRoomChanges(shownVisual.InteractiveName);
                    shownVisual.Show();
                }
            }
        }

        private void HideInteractive(string interactiveId)
        {
            foreach (IGalleryInteractiveObjectVisual visual in _interactiveObjectVisuals)
            {
                if (visual.InteractiveName.Equals(interactiveId))
                {
                    // Mirrors ShowInteractive, using the Hidden event to finish the room change.
                    IGalleryInteractiveObjectVisual hiddenVisual = visual;
                    IRoomViewModel hiddenRoomViewModel = _roomViewModel;
                    EventHandler hidden = null;
                    hidden = (sender, args) =>
                    {
                        hiddenVisual.Hidden -= hidden;
                        hiddenRoomViewModel.FinishRoomChanges(hiddenVisual.InteractiveName);
                    };
                    hiddenVisual.Hidden += hidden;
                    _roomViewModel.StartRoomChanges(hiddenVisual.InteractiveName);
                    hiddenVisual.Hide();
                }
            }
        }

        private void HandleBuyPictureButtonOnClick(object sender, EventArgs e)
        {
            // Clicks that arrive after the model has been cleared are ignored.
            if (_roomViewModel != null)
            {
                _roomViewModel.BuyPicure();
            }
        }

        private void HandlePictureDone(object sender, EventArgs e)
        {
            _pictureVisual.PlayPictureDoneFX();
        }
    }
}
