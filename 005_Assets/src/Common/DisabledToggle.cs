/*
 * Toggle whose SetInteractable also swaps two optional objects, showing one when it is usable and
 * the other when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    public class DisabledToggle : Toggle
    {
        [SerializeField]
        private GameObject _disabledGameObject;
        [SerializeField]
        private GameObject _activeGameObject;

        public void SetInteractable(bool interactive)
        {
            interactable = interactive;

            // Either object may be left unassigned; it is then skipped and only interactable
            // changes.
            if (_disabledGameObject != null)
            {
                _disabledGameObject.SetActive(!interactive);
            }

            if (_activeGameObject != null)
            {
                _activeGameObject.SetActive(interactive);
            }
        }
    }
}
