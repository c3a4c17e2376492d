/*
 * Unity component for the match-3 field's visual root: it sets the background sprite, exposes its
 * transform and a template material, and destroys or hides the child objects placed under it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3
{
    public sealed class FieldVisual : MonoBehaviour, IFieldVisual
    {
        [SerializeField] private SpriteRenderer _background;
        [SerializeField] private Material _templateMaterial;

        public Transform Transform => transform;

        public void SetBackground(Sprite sprite)
        {
            _background.sprite = sprite;
        }

        public void Clear()
        {
            // Destroys every child through the NGUI helper; Clean does the same.
            NGUITools.DestroyChildren(transform);
        }

        public void Hide()
        {
            var holder = transform;
            for (var childIndex = 0; childIndex < holder.childCount; childIndex++)
            {
                var child = holder.GetChild(childIndex);
                // Deactivates rather than destroys, so the children stay in the hierarchy.
                child.gameObject.SetActive(false);
            }
        }

        public Material GetTemplateMaterialForBlick()
        {
            return _templateMaterial;
        }

        public void Clean()
        {
            NGUITools.DestroyChildren(transform);
        }
    }
}
