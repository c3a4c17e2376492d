/*
 * View for the main event window: it adds a continue button to the event sources that the base
 * celebration window binds, and it passes reward info to a tips component for display.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class Valentine2019Window : BaseCelebrationWindow, IValentine2019Window
    {
        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            // The base call binds the celebration window's own sources first, and without it those
            // sources would not be bound.
            base.BindInteractiveUIElements(binder, id);
            
            binder.BindSource(
                EventSources.WND_VALENTINE2019_CONTINUE, 
                new ButtonEventSource(_continueButton));
        }

        [SerializeField]
        private Button _continueButton;
        [SerializeField]
        private RewardTipsInfoComponent _rewardTipsInfoComponent;

        public void Init(List<CelebrationRewardFullInfo> rewardInfoList)
        {
            _rewardTipsInfoComponent.Init(rewardInfoList);
        }
    }
}
