using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The window of a won level: its main reward, and the list of additional rewards whose amounts
    /// fly from the reward to the total; the continue button shows once they may be skipped, and
    /// closes it.
    /// </summary>
    public class WinWindow : MonoBehaviour
    {
        [SerializeField] private Transform _rewardParent;
        [SerializeField] private Transform _totalParent;
        [SerializeField] private MainRewardWinWindowAnimationView _mainRewardView;
        [SerializeField] private AdditionalRewardListWinWindowAnimationView _additionalRewardListView;
        [SerializeField] private Button _continueButton;
        [SerializeField] private Button _doubleRewardButton;
        [SerializeField] private Button _noDoubleRewardButton;

        public event EventHandler Continue;

        /// <summary>
        /// The player's answer to the offer of a video that doubles the reward.
        /// </summary>
        public event EventHandler<EventArgsGeneric<bool>> DoubleRewardChosen;

        public MainRewardWinWindowAnimationView MainRewardWinWindowAnimationView => _mainRewardView;

        public AdditionalRewardListWinWindowAnimationView AdditionalRewardListWinWindowAnimationView => _additionalRewardListView;

        private void Awake()
        {
            _continueButton.gameObject.SetActive(false);
            _continueButton.onClick.AddListener(() => Continue?.Invoke(this, EventArgs.Empty));
            _doubleRewardButton.onClick.AddListener(() => DoubleRewardChosen?.Invoke(this, new EventArgsGeneric<bool>(true)));
            _noDoubleRewardButton.onClick.AddListener(() => DoubleRewardChosen?.Invoke(this, new EventArgsGeneric<bool>(false)));
        }

        public void SetMainRewardWinWindowAnimationViewParams(CurrencyItemType currencyItemType, string text, Sprite sprite, bool showMainRewardParent)
        {
            _mainRewardView.Init(currencyItemType, showMainRewardParent);
            _mainRewardView.SetData(text, sprite);
        }

        public void SetAdditionalRewardWinWindowAnimationViewParams(CurrencyItemType currencyItemType)
        {
            _additionalRewardListView.AddMode(currencyItemType);
        }

        /// <summary>
        /// Every flight of the window goes from the reward to the total.
        /// </summary>
        public Transform GetStartTransformByType(AnimationMoveHolderSource source)
        {
            return _rewardParent;
        }

        public Transform GetEndTransformByType(AnimationMoveHolderSource source)
        {
            return _totalParent;
        }

        public void ShowSkip()
        {
            _continueButton.gameObject.SetActive(true);
        }
    }
}
