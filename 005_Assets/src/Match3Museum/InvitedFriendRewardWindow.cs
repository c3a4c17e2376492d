/*
 * Popup view for the reward given for being an invited friend. It binds an OK button, shows the
 * reward amount as text and exposes the transform where the coin animation begins.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class InvitedFriendRewardWindow :
        Common.BaseView,
        IInvitedFriendRewardWindow
    {
        [SerializeField]
        private Button _okButton;

        [SerializeField]
        private TextMeshProUGUI _rewardAmount;

        [SerializeField]
        private Transform _moneyTransform;

        public InvitedFriendRewardWindow()
        {
        }

        public override void BindInteractiveUIElements(
            Common.IUIBinder<EventSources> binder,
            int id = 0)
        {
            binder.BindSource(EventSources.WND_INVITED_FRIEND_REWARD_OK, new Common.ButtonEventSource(this._okButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        /// <summary>
        /// The controller reads this as the start position of the coin animation.
        /// </summary>
        public Transform MoneyTransform => this._moneyTransform;

        public void SetReward(int rewardAmount)
        {
            // Called on open and after each progress event, so the label counts down to what
            // remains.
            this._rewardAmount.text = rewardAmount.ToString();
        }
    }
}
