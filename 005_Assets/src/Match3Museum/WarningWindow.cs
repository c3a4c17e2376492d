/*
 * View of warning windows: SetText replaces the message, and the quit button is bound to the
 * WND_WARNING_INET_QUIT source with the window's id.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// View of the warning windows: a text and the quit button.
    /// </summary>
    public class WarningWindow : BaseView
    {
        [SerializeField]
        private Text _text;
        [SerializeField]
        private Button _quitButton;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            // Passing the id lets handlers tell apart the quit presses of different warning
            // windows.
            binder.BindSource(EventSources.WND_WARNING_INET_QUIT, new ButtonEventSource(_quitButton), id);
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public void SetText(string text)
        {
            _text.text = text;
        }
    }
}
