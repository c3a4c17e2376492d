/*
 * Disposable visual for one picture piece. It is set up through its parent, position, scale,
 * sprite, material, UV bounds packed in a Vector4, outline color and four edge masks.
 */
using System;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Picture
{
    public interface IPicturePieceVisual : IDisposable
    {
        void SetParent(Transform parent);
        void SetPosition(Vector3 position);
        void SetScale(Vector3 scale);
        void SetSprite(Sprite sprite);
        void SetActive(bool active);
        bool IsActive { get; }
        void SetMaterial(Material material);
        void SetUVs(Vector4 minMaxUVs);
        /// <summary>
        /// Each side takes a mask sprite and a bool flag, in left, top, right, bottom order.
        /// </summary>
        void SetMasks(Sprite left, bool leftType, Sprite top, bool topType, Sprite right, bool rightType, Sprite bottom,
            bool bottomType);

        void SetOutlineColor(Color color);
        Transform Transform { get; }
    }
}
