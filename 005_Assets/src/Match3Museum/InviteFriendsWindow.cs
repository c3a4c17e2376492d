/*
 * Popup view for inviting friends that registers an OK button and a close button as event sources.
 * It shows no data of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class InviteFriendsWindow : 
        Common.BaseView,
        IInviteFriendsWindow
    {
        [SerializeField]
        private Button _okButton;

        [SerializeField]
        private Button _closeButton;

        public InviteFriendsWindow()
        {
        }

        public override void BindInteractiveUIElements(
            Common.IUIBinder<EventSources> binder,
            int id = 0)
        {
            // The controller binds both IDs to the same handler.
            binder.BindSource(EventSources.WND_INVITE_FRIENDS_OK, new Common.ButtonEventSource(this._okButton));
            binder.BindSource(EventSources.WND_INVITE_FRIENDS_CLOSE, new Common.ButtonEventSource(this._closeButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }
    }
}
