/*
 * View for the gallery coming-soon popup, with a back-to-museum button and a continue button, each
 * bound to its own event source, plus two localized texts set by key.
 */
using Common;
using LocalizationSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class GalleryComingSoonWindow : BaseView, IGalleryComingSoonWindow
    {
        [SerializeField]
        private Button _backToMuseumButton;

        [SerializeField]
        private Button _continueGalleryButton;

        [SerializeField]
        private ComponentLocalizator _descriptionText;

        [SerializeField]
        private ComponentLocalizator _continueText;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            // Each button gets a separate event source, so the controller can tell back from
            // continue.
            binder.BindSource(EventSources.WND_GALLERY_COMING_SOON_CLOSE_BUTTON, new ButtonEventSource(_backToMuseumButton));
            binder.BindSource(EventSources.WND_GALLERY_COMING_SOON_CONTINUE_BUTTON, new ButtonEventSource(_continueGalleryButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {

        }

        public void SetCanContinue(bool canContinue)
        {
            // Hiding the button's object stops it from being clicked, while its binding stays in
            // place.
            _continueGalleryButton.gameObject.SetActive(canContinue);
        }

        public void SetDescription(string descriptionKey)
        {
            _descriptionText.SetKeyWithParams(descriptionKey);
        }

        public void SetContinueDescription(string descriptionKey)
        {
            _continueText.SetKeyWithParams(descriptionKey);
        }
    }
}
