/*
 * A single picture marker in the gallery HUD that toggles child objects for the selected,
 * completed, locked and new states, and exposes its button to the UI binder under a per-picture
 * id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    public class HUDPictureItemView : MonoBehaviour
    {
        [SerializeField] private GameObject _activeGameObject;
        [SerializeField] private GameObject _nonActiveGameObject;
        [SerializeField] private GameObject _checkGameObject;
        [SerializeField] private GameObject _lockGameObject;
        [SerializeField] private GameObject _newItemGameObject;
        [SerializeField] private Button _button;

        public void SetActiveState(bool activeState)
        {
            _activeGameObject.SetActive(activeState);
            _nonActiveGameObject.SetActive(!activeState);
        }

        public void SetProfileRelatedState(bool isCompleted, bool isLocked, bool isNewItem)
        {
            // A check needs completed and not new, a lock needs locked and not completed, and the
            // new badge needs new and not locked; so an item that is completed, locked and new
            // shows no badge at all.
            _checkGameObject.SetActive(isCompleted && !isNewItem);
            _lockGameObject.SetActive(isCompleted ? false : isLocked);
            _newItemGameObject.SetActive(isNewItem && !isLocked);
        }

        public void UnbindInteractiveUIElements(IUIBinder<EventSources> binder, int i)
        {
            binder.Release(EventSources.HUD_GALLERY_CHOOSE_PICTURE_BUTTON, i);
        }

        public void BindInteractiveUIElements(IUIBinder<EventSources> binder, int i)
        {
            binder.BindSource(EventSources.HUD_GALLERY_CHOOSE_PICTURE_BUTTON, new ButtonEventSource(_button), i);
        }
    }
}
