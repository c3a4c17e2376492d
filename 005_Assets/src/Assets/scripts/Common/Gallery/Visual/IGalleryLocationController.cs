/*
 * Builds and destroys a gallery location's visual, raising VisualCreated. It exposes the
 * location's room view models, its scrollable visual items and its camera.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Visual.Scroll;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual
{
    public interface IGalleryLocationController
    {
        event EventHandler VisualCreated;
        void CreateVisual();
        void DestroyVisual();
        List<IRoomViewModel> GetViewModels();
        List<IScrollableVisualItem> GetVisualItems();
        UnityEngine.Camera Camera { get; }
    }
}
