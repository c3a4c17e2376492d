/*
 * Popup view for the invite-friends reward. It binds an OK button, fills a localized description
 * with the number of newly invited friends and shows the reward amount as text. It also exposes
 * the transform that the coin animation starts from.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class InviteFriendsRewardWindow : 
        Common.BaseView,
        IInviteFriendsRewardWindow
    {
        [SerializeField]
        private Button _okButton;
        
        [SerializeField]
        private TextMeshProUGUI _rewardAmount;

        [SerializeField]
        private Transform _moneyTransform;

        [SerializeField]
        private LocalizationSystem.ComponentLocalizator _descriptionTextLocalizator;

        public InviteFriendsRewardWindow()
        {
        }

        public override void BindInteractiveUIElements(
            Common.IUIBinder<EventSources> binder,
            int id = 0)
        {
            binder.BindSource(EventSources.WND_INVITE_FRIENDS_REWARD_OK, new Common.ButtonEventSource(this._okButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        /// <summary>
        /// The controller reads this position as the start point of the coin animation.
        /// </summary>
        public Transform MoneyTransform => this._moneyTransform;

        public void Init(int amountOfNewFriends)
        {
            // The friend count is passed to the localization key as a string parameter.
            this._descriptionTextLocalizator.SetKeyWithParams("invitefriendsrewardwindow_description_text",
                amountOfNewFriends.ToString());
        }

        public void SetReward(int rewardAmount)
        {
            // Called once when the window opens and then again each time coins leave, so the label
            // counts down.
            this._rewardAmount.text = rewardAmount.ToString();
        }
    }
}
