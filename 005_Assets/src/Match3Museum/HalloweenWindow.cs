/*
 * Celebration popup that adds a continue button to the event sources registered by its base class.
 * It passes a list of reward infos to a tips component for display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class HalloweenWindow : BaseCelebrationWindow,
        IHalloweenWindow
    {
        [SerializeField]
        private Button _continueButton;

        [SerializeField]
        private RewardTipsInfoComponent _rewardTipsInfoComponent;

        public HalloweenWindow()
        {
        }

        public override void BindInteractiveUIElements(Common.IUIBinder<EventSources> binder, int id = 0)
        {
            // The base bindings run first, and this class then adds only its continue button.
            base.BindInteractiveUIElements(binder, id);

            binder.BindSource(EventSources.WND_HALLOWEEN_CONTINUE, new Common.ButtonEventSource(this._continueButton));
        }

        public void Init(List<CelebrationRewardFullInfo> rewardInfoList)
        {
            this._rewardTipsInfoComponent.Init(rewardInfoList);
        }
    }
}
