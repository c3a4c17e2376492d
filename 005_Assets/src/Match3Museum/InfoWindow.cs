/*
 * View half of the info popup: it exposes its close button as WND_INFO_CLOSE for the controller to
 * bind, and shows its texts by localization key.
 */
using Common;
using LocalizationSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// A popup of a localized title and text with a close button.
    /// </summary>
    public class InfoWindow : BaseView
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private ComponentLocalizator _titleText;

        [SerializeField]
        private ComponentLocalizator _text;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_INFO_CLOSE, new ButtonEventSource(_closeButton));
        }

        /// <summary>
        /// Registers no managed elements; only the close button takes input.
        /// </summary>
        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        /// <summary>
        /// Takes keys, not text; each ComponentLocalizator resolves its own string.
        /// </summary>
        public void SetTexts(string titleKey, string textKey)
        {
            _titleText.SetKey(titleKey);
            _text.SetKey(textKey);
        }
    }
}
