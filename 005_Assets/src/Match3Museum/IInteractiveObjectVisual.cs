/*
 * One map object's handle: its transform and 2D position, visibility, and content set as a sprite
 * or a prefab, with IsSupportSprites and IsSupportPrefabs beside the matching setters.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// An interactive object on the map. VisibleChanged follows Show and Hide.
    /// </summary>
    public interface IInteractiveObjectVisual
    {
        event EventHandler<EventArgsGeneric<bool>> VisibleChanged;

        InteractiveObjectsNames NameInteractive { get; }

        Transform Transform { get; }

        Vector2 Position { get; }

        bool IsVisible { get; }

        bool IsSupportSprites { get; }

        bool IsSupportPrefabs { get; }

        void MarkAsReadyToShow();

        /// <summary>
        /// Show takes a force flag; Hide takes no arguments.
        /// </summary>
        void Show(bool force);

        void Hide();

        void SetSprite(Sprite sprite);

        void SetGameObject(GameObject prefab);
    }
}
