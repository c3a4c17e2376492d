/*
 * Chooses which reward object to show by currency type and drives a HUD currency item. Init
 * selects CurrentReward from _rewardsList and shows or hides the parent, SetData and SetTotalValue
 * forward text and icon to the HUD item, and Show/HideMainReward toggle the chosen object.
 */
using System.Linq;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using UnityEngine;

namespace Match3Museum
{
    public class MainRewardWinWindowAnimationView : MonoBehaviour
    {
        [SerializeField]
        private Transform _bigStar;

        [SerializeField]
        private Transform _bigDye;

        [SerializeField]
        private Transform _bigCoin;

        [SerializeField]
        private List<MainRewardSettingsComponent> _rewardsList;

        [SerializeField]
        private Transform _currentMainRewardParent;

        [SerializeField]
        private HudCurrencyItem _currentMainRewardItem;

        [SerializeField]
        private float _mainRewardStepTime = 2f;

        /// <summary>
        /// The step time is only exposed here, for callers to use.
        /// </summary>
        public float MainRewardStepTime => _mainRewardStepTime;

        public MainRewardSettingsComponent CurrentReward { get; private set; }

        public void Init(CurrencyItemType currencyItemType, bool showMainRewardParent)
        {
            // The first entry whose ItemType matches wins. With no match, CurrentReward keeps its
            // previous value, which is null if no earlier Init matched.
            MainRewardSettingsComponent reward = _rewardsList.FirstOrDefault(t => t.ItemType == currencyItemType);
            if (reward != null)
            {
                CurrentReward = reward;
            }

            _currentMainRewardParent.gameObject.SetActive(showMainRewardParent);
        }

        public void SetData(string text, Sprite icon) {
            _currentMainRewardItem.UpdateVisual(text, icon);
        }

        public void SetTotalValue(string text) {
            _currentMainRewardItem.UpdateText(text);
        }

        /// <summary>
        /// Needs an earlier Init that found a match, because CurrentReward is dereferenced without
        /// a check.
        /// </summary>
        public void ShowMainReward()
        {
            CurrentReward.gameObject.SetActive(true);
        }

        public void HideMainReward()
        {
            CurrentReward.gameObject.SetActive(false);
        }
    }
}
