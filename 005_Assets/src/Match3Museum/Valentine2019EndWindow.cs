/*
 * View for the end-of-event popup: it registers its close and continue buttons as event sources
 * under the keys that Valentine2019EndWindowController binds handlers to, and SetWin switches
 * between a win and a lose display.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class Valentine2019EndWindow : BaseView, IValentine2019EndWindow
    {
        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_END_VALENTINE2019_WINDOW_CLOSE, new ButtonEventSource(_closeButton));
            binder.BindSource(EventSources.WND_END_VALENTINE2019_WINDOW_CONTINUE, new ButtonEventSource(_continueButton));
        }
        
        public override void RegisterManagedUIElements(IWindow owner)
        {
           
        }

        [SerializeField]
        private Button _continueButton;

        [SerializeField]
        private Button _closeButton;
        
        [SerializeField]
        private GameObject _winGameObject;
        
        [SerializeField]
        private GameObject _loseGameObject;

        public void SetWin(bool win)
        {
            // Exactly one of the two objects is active after this call, so passing false shows the
            // lose object.
            _winGameObject.SetActive(win);
            _loseGameObject.SetActive(!win);
        }
    }
}
