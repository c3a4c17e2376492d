/*
 * Popup view for the Halloween end screen. It registers its close and continue buttons as event
 * sources with the UI binder, which lets a controller react to them. It also switches between a
 * win panel and a lose panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class HalloweenEndWindow : Common.BaseView,
        IHalloweenEndWindow
    {
        [SerializeField]
        private Button _continueButton;

        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private GameObject _winGameObject;

        [SerializeField]
        private GameObject _loseGameObject;

        public HalloweenEndWindow()
        {
        }

        public override void BindInteractiveUIElements(
            Common.IUIBinder<EventSources> binder,
            int id = 0)
        {
            // These event IDs have to match the ones the end controller binds actions to.
            binder.BindSource(EventSources.WND_END_HALLOWEEN_WINDOW_CLOSE, new Common.ButtonEventSource(this._closeButton));
            binder.BindSource(EventSources.WND_END_HALLOWEEN_WINDOW_CONTINUE, new Common.ButtonEventSource(this._continueButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public void SetWin(bool win)
        {
            // The two panels are set to opposite states, so exactly one is active after each call.
            this._winGameObject.SetActive(win);
            this._loseGameObject.SetActive(!win);
        }
    }
}
