/*
 * A window view whose close and continue buttons are bound to the binder's restoration-finished
 * event sources. Its setters switch between the success and fail parts, swap the sprites of the
 * progress fill and background images, and store a celebration subtype string that others read
 * through the property.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The end of a restoration event: restored or not, the object's old and new pictures, and
    /// close and continue buttons.
    /// </summary>
    public class PoseidonRestorationCelebrationFinishedWindow : Common.BaseView, IPoseidonRestorationCelebrationFinishedWindow
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _continueButton;
        [SerializeField] private GameObject _successPart;
        [SerializeField] private GameObject _failPart;
        [SerializeField] private Image _progressFill;
        [SerializeField] private Image _progressBg;

        public string CelebrationSubType { get; private set; }

        public override void BindInteractiveUIElements(Common.IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_POSEIDON_RESTORATION_FINISHED_CLOSE, new Common.ButtonEventSource(_closeButton));
            binder.BindSource(EventSources.WND_POSEIDON_RESTORATION_FINISHED_CONTINUE, new Common.ButtonEventSource(_continueButton));
        }

        /// <summary>
        /// Nothing is registered with the owner window.
        /// </summary>
        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public void SetIsFinishSuccess(bool isSuccess)
        {
            // Exactly one of the two parts is active after each call.
            _successPart.SetActive(isSuccess);
            _failPart.SetActive(!isSuccess);
        }

        public void SetProgressFillSprite(Sprite sprite)
        {
            _progressFill.sprite = sprite;
        }

        public void SetProgressBgSprite(Sprite sprite)
        {
            _progressBg.sprite = sprite;
        }

        public void SetCelebrationSubType(string subType)
        {
            // The value is only stored; this view does not read it.
            CelebrationSubType = subType;
        }
    }
}
