/*
 * A lockable scroll view for gallery rooms. It creates room visuals from a prefab name, takes the
 * floor's scroll item view models, and scrolls to a chosen item, reporting ScrolledToItem and
 * EndScrollToItem. It also exposes its floors scroll parameters, visual items and camera.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Visual.Floors;
using Assets.scripts.Common.Gallery.Visual.Scroll;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual
{
    public interface IGalleryVisual : IBlockedScroll
    {
        event EventHandler<EventArgsGeneric<IScrollItemViewModel>> ScrolledToItem;
        event EventHandler EndScrollToItem;
        FloorsScrollParams FloorsScrollParams { get; }

        void CreateVisualRooms(string prefabName);
        void DestroyVisualRooms();
        void SetFloorViewModels(List<IScrollItemViewModel> models);
        /// <summary>
        /// immediately defaults to false, so callers that omit it get the non-immediate scroll.
        /// </summary>
        void ScrollToItem(IScrollItemViewModel scrollItemView, bool immediately = false);
        List<IScrollableVisualItem> GetVisualItems();
        UnityEngine.Camera Camera { get; }
    }
}
