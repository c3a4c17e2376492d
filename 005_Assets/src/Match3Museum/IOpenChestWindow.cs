/*
 * Chest-opening window contract in which StartAnimation takes a chest type with sprite and
 * material lists. Per-piece move and hide calls take a piece index and an end-of-animation
 * handler. The PuzzleCreated and EndAnimation events and the canvas transform are exposed to
 * callers.
 */
namespace Match3Museum
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

    public interface IOpenChestWindow
	{
        event EventHandler PuzzleCreated;

        event EventHandler EndAnimation;

        void StartAnimation(GalleryM3ChestTypes chestType, List<Sprite> sprites, List<Material> materials);

        RectTransform CanvasRectTransform { get; }

        void AnimationHideFadeWindow();

        void AnimationPieceMove(int index, Vector2 position, Vector2 sizeDelta, EventHandler endAnimation);

        void AnimationPieceHide(int index, EventHandler endAnimation);
	}
}
