using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// Provides the view for the community invitation popup, with three buttons. Each button is
    /// published under its own event source id, and the controller decides what each id does.
    /// </summary>
    public class FacebookCommunityWindow : BaseView, IFacebookCommunityWindow
    {
        [SerializeField]
        private Button _okButton;

        [SerializeField]
        private Button _exitButton;

        [SerializeField]
        private Button _notNowButton;

		/// <summary>
		/// Each id must match the one bound in the controller's OnBindAction. Otherwise the button
		/// has no action.
		/// </summary>
		public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
			binder.BindSource(EventSources.WND_FACEBOOK_COMMUNITY_NOT_NOW, new ButtonEventSource(_notNowButton));
			binder.BindSource(EventSources.WND_FACEBOOK_COMMUNITY_EXIT, new ButtonEventSource(_exitButton));
			binder.BindSource(EventSources.WND_FACEBOOK_COMMUNITY_OK, new ButtonEventSource(_okButton));
		}

        public override void RegisterManagedUIElements(IWindow owner)
        {
		}		
    }
}
