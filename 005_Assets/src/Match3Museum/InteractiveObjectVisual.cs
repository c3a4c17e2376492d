using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// An interactive object's place on the map: active while shown, with its art as a sprite or
    /// as a prefab instance under it.
    /// </summary>
    public class InteractiveObjectVisual : MonoBehaviour, IInteractiveObjectVisual
    {
        private GameObject _art;

        public event EventHandler<EventArgsGeneric<bool>> VisibleChanged;

        public InteractiveObjectsNames NameInteractive { get; set; }

        public Transform Transform => transform;

        public Vector2 Position => transform.position;

        public bool IsVisible => gameObject.activeSelf;

        public bool IsSupportSprites => true;

        public bool IsSupportPrefabs => true;

        /// <summary>
        /// The art is ready as soon as the visual is: nothing loads in the background here.
        /// </summary>
        public void MarkAsReadyToShow()
        {
        }

        public void Show(bool force)
        {
            SetVisible(true);
        }

        public void Hide()
        {
            SetVisible(false);
        }

        public void SetSprite(Sprite sprite)
        {
            var spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer == null)
            {
                spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
            }
            spriteRenderer.sprite = sprite;
        }

        public void SetGameObject(GameObject prefab)
        {
            if (_art != null)
            {
                Destroy(_art);
            }
            _art = Instantiate(prefab, transform);
        }

        private void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
            VisibleChanged?.Invoke(this, new EventArgsGeneric<bool>(visible));
        }
    }
}
