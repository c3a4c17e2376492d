/*
 * Wraps a SnapScrollController assigned in the inspector so that callers can work with the gallery
 * scroll through one component. Creating and destroying visual rooms, setting view models,
 * scrolling, locking and camera access are passed straight to the controller. Awake subscribes to
 * the controller's four events and re-raises each one from this component, with itself as the
 * sender. OnDestroy removes those subscriptions, and no state is kept here beyond the two
 * serialized references.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Visual.Floors;
using Assets.scripts.Common.Gallery.Visual.Scroll;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Common.Gallery.Visual
{
    public class GalleryVisual : MonoBehaviour, IGalleryVisual
    {
        public event EventHandler DragStarted;
        public event EventHandler DragStopped;
        public event EventHandler<EventArgsGeneric<IScrollItemViewModel>> ScrolledToItem;
        public event EventHandler EndScrollToItem;

        [SerializeField]
        private SnapScrollController _scrollController;
        [SerializeField]
        private FloorsScrollParams _floorsScrollParams;

        public FloorsScrollParams FloorsScrollParams {
            get
            {
                return _floorsScrollParams;
            }
        }

        /// <summary>
        /// Read from the controller on every access, so it reflects LockScroll and UnlockScroll
        /// calls at once.
        /// </summary>
        public bool Locked
        {
            get { return _scrollController.Locked; }
        }

        private void Awake()
        {
            // Unity runs every Awake before any Start, so forwarding is in place before other
            // components' Start methods begin scrolling.
            _scrollController.DragStarted += HandleScrollDragStarted;
            _scrollController.DragStopped += HandleScrollDragStopped;
            _scrollController.ScrolledToItem += HandleScrolledToItem;
            _scrollController.EndScrollToItem += HandleEndScrollToItem;
        }

        private void OnDestroy()
        {
            // Mirrors the Awake subscriptions so the controller stops calling into this component
            // once it is destroyed.
            _scrollController.DragStarted -= HandleScrollDragStarted;
            _scrollController.DragStopped -= HandleScrollDragStopped;
            _scrollController.ScrolledToItem -= HandleScrolledToItem;
            _scrollController.EndScrollToItem -= HandleEndScrollToItem;
        }

        public void CreateVisualRooms(string prefabName)
        {
            _scrollController.CreateVisualRooms(prefabName);
        }

        public void DestroyVisualRooms()
        {
            _scrollController.DestroyVisualRooms();
        }

        public void SetFloorViewModels(List<IScrollItemViewModel> models)
        {
            _scrollController.SetViewModels(models);
        }

        public void ScrollToItem(IScrollItemViewModel scrollItemView, bool immediately = false)
        {
            _scrollController.ScrollToItem(scrollItemView, immediately);
        }

        public List<IScrollableVisualItem> GetVisualItems()
        {
            return _scrollController.GetVisualItems();
        }

        public UnityEngine.Camera Camera
        {
            get { return _scrollController.GetCamera(); }
        }

        private void HandleScrollDragStopped(object sender, EventArgs e)
        {
            OnDragStopped();
        }

        private void HandleScrollDragStarted(object sender, EventArgs e)
        {
            OnDragStarted();
        }

        private void HandleScrolledToItem(object sender, EventArgsGeneric<IScrollItemViewModel> e)
        {
            // The controller's argument object is passed on unchanged, so subscribers get the same
            // view model the controller reported; only the sender differs.
            OnScrolledToItem(e);
        }

        private void HandleEndScrollToItem(object sender, EventArgs e)
        {
            OnEndScrollToItem();
        }

        public void LockScroll() 
        {
            _scrollController.LockScroll();
        }

        public void UnlockScroll()
        {
            _scrollController.UnlockScroll();
        }

        public void ResetScroll()
        {
            _scrollController.ResetScroll();
        }

        protected virtual void OnDragStarted()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // invocation list even if a handler unsubscribes in between; the other raisers use the
            // same pattern.
            var handler = DragStarted;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnDragStopped()
        {
            var handler = DragStopped;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnScrolledToItem(EventArgsGeneric<IScrollItemViewModel> e)
        {
            var handler = ScrolledToItem;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnEndScrollToItem()
        {
            var handler = EndScrollToItem;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
