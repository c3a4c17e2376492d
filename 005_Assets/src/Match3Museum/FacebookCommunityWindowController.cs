/*
 * Controls the modal community invitation popup. Show creates the view under the popups layer. The
 * bound actions map the view's three button ids to results: "not now" and exit only close the
 * window, while OK first opens the community page through the social manager and then closes. The
 * constructor's window type is ignored.
 */
using System.Collections.Generic;
using LocalizationSystem;

using Common;

namespace Match3Museum
{
	public class FacebookCommunityWindowController : Window
	{
		private readonly ISocialManager _socialManager;

        private IFacebookCommunityWindow _window;

		/// <summary>
		/// The type argument is not stored, because TypeWindow returns a fixed value.
		/// </summary>
		public FacebookCommunityWindowController(LogicAtomWindow type, ISocialManager socialManager)
        {
			_socialManager = socialManager;
        }

        public override bool IsModal
        {
            get { return true; }
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.FACEBOOK_COMMUNITY_WINDOW; }
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // The guard lambdas always return true, so every press runs its action.
            binder.BindAction<int>(EventSources.WND_FACEBOOK_COMMUNITY_NOT_NOW, (a, b) => true, OnCloseClick);
            binder.BindAction<int>(EventSources.WND_FACEBOOK_COMMUNITY_EXIT, (a, b) => true, OnCloseClick);
			binder.BindAction<int>(EventSources.WND_FACEBOOK_COMMUNITY_OK, (a, b) => true, OnOkClick);
        }

        private void OnCloseClick(int i)
        {
            Close(LogicAtomWindowResult.Undefined);
        }

		private void OnOkClick(int i)
		{
			// The page opens before Close, so the request is made even though the window is then
			// dismissed.
			_socialManager.OpenCommunityPage();
			Close(LogicAtomWindowResult.Undefined);
		}

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            // The base Show runs first so that its setup is done before the view is created.
            base.Show(binder, localizationManager, args);
            _window = CreateView<FacebookCommunityWindow>(binder, "FacebookCommunityWindow", GUILayer.Popups, 0, true, true, false);
        }
	}
}
