/*
 * Drives the friends tab of an objective window. The localized title and description are filled
 * with numbers through parameterized keys, the reward total is written as plain text, and the
 * invite button is registered with a UI binder as an event source. Bind and Release use the same
 * event key, so they should be called as a pair on the same binder.
 */
using Common;
using LocalizationSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class GetSocialFriendTabComponent : MonoBehaviour
    {
        [SerializeField] private Button _inviteFriendsButton;
        [SerializeField] private Transform _contentParent;
        [SerializeField] private Transform _friendItemPrototype;
        [SerializeField] private ComponentLocalizator _friendsDescriptionLocalizator;
        [SerializeField] private ComponentLocalizator _titleLocalizator;
        [SerializeField] private GameObject _friendsMoneyParent;
        [SerializeField] private TextMeshProUGUI _rewardForFriends;

        public GameObject FriendsMoneyParent => _friendsMoneyParent;

        /// <summary>
        /// The title is re-localized with the reward amount as its one parameter; SetFriends does
        /// the same for the description, using the friend count.
        /// </summary>
        public void Init(int rewardAmount)
        {
            _titleLocalizator.SetKeyWithParams("objectivewindow_content_friends_title", rewardAmount.ToString());
        }

        public void SetFriends(int amount)
        {
            _friendsDescriptionLocalizator.SetKeyWithParams("objectivewindow_content_friends_description_text",
                amount.ToString());
        }

        public void Bind(IUIBinder<EventSources> binder)
        {
            binder.BindSource(EventSources.OBJECTIVE_WND_INVITE_FRIENDS, new ButtonEventSource(_inviteFriendsButton));
        }

        public void SetRewardForFriends(int currentReward)
        {
            _rewardForFriends.text = currentReward.ToString();
        }

        public void Release(IUIBinder<EventSources> binder)
        {
            binder.Release(EventSources.OBJECTIVE_WND_INVITE_FRIENDS);
        }
    }
}
