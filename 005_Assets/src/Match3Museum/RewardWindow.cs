/*
 * A view that shows each reward on its own line as amount and currency type. It hands the league
 * to the gallery reward part and binds the close button to the reward window's close event source.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Leaderboards;
using Common;
using Match3;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The rewards given, one line each, with the league they were won in, and a close button.
    /// </summary>
    public class RewardWindow : BaseView
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private TextMeshProUGUI _rewardsText;

        [SerializeField]
        private GalleryRewardPartComponent _galleryRewardPart;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_REWARD_CLOSE, new ButtonEventSource(_closeButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public void Init(List<CelebrationRewardInfo> rewards, GalleryLeagueDescription league)
        {
            // Example: rewards of 5 and 100 give two lines, each the amount followed by the type's
            // string form; an empty list leaves the text empty.
            _rewardsText.text = string.Join("\n", rewards.Select(r => r.Reward.Amount + " " + (string)r.Reward.CurrencyType));
            _galleryRewardPart.Init(league);
        }
    }
}
