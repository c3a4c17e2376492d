/*
 * View for the New Year 2019 end popup. Its continue and close buttons are handed to the binder as
 * event sources, and SetWin shows either the win object or the lose object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts._ipml.UI
{
    public class NewYear2019EndWindow : global::Common.BaseView, INewYear2019EndWindow
    {
        [SerializeField] private Button _continueButton;

        [SerializeField] private Button _closeButton;

        [SerializeField] private GameObject _winGameObject;

        [SerializeField] private GameObject _loseGameObject;

        public override void BindInteractiveUIElements(global::Common.IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_END_NEWYEAR2019_WINDOW_CLOSE,
                new global::Common.ButtonEventSource(_closeButton));

            binder.BindSource(EventSources.WND_END_NEWYEAR2019_WINDOW_CONTINUE,
                new global::Common.ButtonEventSource(_continueButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {

        }

        /// <summary>
        /// Exactly one of the two objects is active after each call, so a single flag sets the
        /// shown outcome.
        /// </summary>
        public void SetWin(bool win)
        {
            _winGameObject.SetActive(win);
            _loseGameObject.SetActive(!win);
        }
    }
}
