/*
 * Non-root view for one customization objective entry among several, told apart by Id. Its toggle
 * is bound to the binder and registered with the owning window under a per-entry id. The setters
 * drive an owned marker, the toggle's interactivity and on state, and every description label.
 * Release unbinds the toggle by Id and closes the view.
 */
using Common;
using LocalizationSystem;
using UnityEngine;

namespace Match3Museum
{
    public class CustomizationObjectiveVisual : BaseView, ICustomizationObjectiveVisual
    {
        [SerializeField]
        private GameObject _ownedObject;
        [SerializeField]
        private DisabledToggle _toggle;
        [SerializeField]
        private ComponentLocalizator[] _descriptions;

        public int Id { get; private set; }

        public override bool IsRootView => false;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            // The passed id keys this entry's toggle binding, and Release later frees it by Id, so
            // SetId must be given the same value.
            binder.BindSource(EventSources.OBJECTIVE_WND_CUSTOMIZATION_TOGGLE, new
                 ToggleEventSource(_toggle), id);
        }

        /// <summary>
        /// This overload registers nothing; only the overload that takes an id registers the
        /// toggle.
        /// </summary>
        public override void RegisterManagedUIElements(IWindow owner)
        {
            
        }

        public override void RegisterManagedUIElements(IWindow owner, int id)
        {
            owner.RegisterManagedUIElement(EventSources.OBJECTIVE_WND_CUSTOMIZATION_TOGGLE, 
                _toggle.transform, id);
        }

        #region API

        public void Release(UIBinder<EventSources> binder)
        {
            binder.Release(EventSources.OBJECTIVE_WND_CUSTOMIZATION_TOGGLE, Id);
            CloseView();
        }

        #endregion

        public void SetDescriptionKey(string key)
        {
            foreach(var description in _descriptions)
            {
                description.SetKeyWithParams(key);
            }
        }

        public void SetId(int id)
        {
            Id = id;
        }

        public void SetIsOwned(bool owned)
        {
            _ownedObject.SetActive(owned);
        }

        public void SetIsAvailable(bool available)
        {
            _toggle.SetInteractable(available);
        }

        public void SetIsActive(bool active)
        {
            // Setting isOn raises the toggle's onValueChanged when the value differs.
            _toggle.isOn = active;
        }
    }
}
