/*
 * View for the NewYear2019 celebration window. On top of the base celebration bindings, it
 * registers the continue button as the WND_NEWYEAR2019_CONTINUE source, which the controller binds
 * to closing.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts._ipml.UI
{
    public class NewYear2019Window : BaseCelebrationWindow, INewYear2019Window
    {
        [SerializeField]
        private Button _continueButton;

        [SerializeField]
        private RewardTipsInfoComponent _rewardTipsInfoComponent;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            base.BindInteractiveUIElements(binder, id);
            
            binder.BindSource(EventSources.WND_NEWYEAR2019_CONTINUE, new ButtonEventSource(_continueButton));
        }

        /// <summary>
        /// Hands the reward list unchanged to the tips component, which does the display work.
        /// </summary>
        public void Init(List<CelebrationRewardFullInfo> rewardInfoList)
        {
            _rewardTipsInfoComponent.Init(rewardInfoList);
        }
    }
}
