/*
 * Draws one jigsaw piece with a SpriteRenderer, with all cutting done in its material. The owner
 * sets the parent, local position and scale, then the sprite, the material and the per-piece
 * shader values. The shader values are the UV window of the piece, four edge masks each with a
 * type flag, and an outline colour. Awake caches the renderer. Every method except SetSprite uses
 * that cached renderer without a null check, so it must run before them.
 */
#region using directives

using UnityEngine;

#endregion

namespace Assets.scripts.Common.Gallery.Visual.Picture
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class PicturePieceVisual : MonoBehaviour, IPicturePieceVisual, System.IDisposable
    {
        private SpriteRenderer _spriteRenderer;

        #region Unity CallBacks

        private void Awake()
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // Dispose only drops the sprite and material references. The GameObject itself stays
            // alive.
            _spriteRenderer.sprite = null;
            _spriteRenderer.material = null;
        }

        #endregion

        #region IPicturePieceVisual

        public void SetParent(Transform parent)
        {
            transform.SetParent(parent);
        }

        public void SetPosition(Vector3 position)
        {
            transform.localPosition = position;
        }

        public void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }

        public void SetSprite(Sprite sprite)
        {
            if (_spriteRenderer != null)
                _spriteRenderer.sprite = sprite;
            else
                Debug.LogError("SpriteRenderer == null");
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        public bool IsActive => gameObject.activeSelf;

        public void SetMaterial(Material material)
        {
            _spriteRenderer.material = material;
        }

        /// <summary>
        /// The vector packs min U, min V, max U and max V. For example, the right piece of a
        /// two-column picture gets (0.5, 0, 1, 1).
        /// </summary>
        public void SetUVs(Vector4 minMaxUVs)
        {
            _spriteRenderer.material.SetVector("_MinMaxUVs", minMaxUVs);
        }

        /// <summary>
        /// Each side gets a mask texture and a 1 or 0 type value. Every sprite argument must be
        /// non-null because its texture is read directly.
        /// </summary>
        public void SetMasks(Sprite left, bool leftType, Sprite top, bool topType, Sprite right, bool rightType, Sprite bottom, bool bottomType)
        {
            var material = _spriteRenderer.material;

            material.SetTexture("_MaskLeft", left.texture);
            material.SetFloat("_MaskLeftType", leftType ? 1 : 0);

            material.SetTexture("_MaskTop", top.texture);
            material.SetFloat("_MaskTopType", topType ? 1 : 0);

            material.SetTexture("_MaskRight", right.texture);
            material.SetFloat("_MaskRightType", rightType ? 1 : 0);

            material.SetTexture("_MaskBottom", bottom.texture);
            material.SetFloat("_MaskBottomType", bottomType ? 1 : 0);
        }

        public void SetOutlineColor(Color color)
        {
            _spriteRenderer.material.SetColor("_OutlineColor", color);
        }

        public Transform Transform => transform;

        #endregion
    }
}
