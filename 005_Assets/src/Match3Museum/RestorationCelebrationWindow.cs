/*
 * Shows a celebration progress window with close and play buttons, a remaining-time label, two
 * progress images, caption and content text, and reward views. Init copies the reward list and
 * passes it to the tips, rule and rule-rewards components. It then fills each reward view from the
 * list entry at the same index. The setters write values straight into UI elements or into shader
 * properties on the second progress image's material. OnDestroy clears the texture and sprite that
 * those setters assign.
 */
using System.Collections.Generic;
using Common;
using LocalizationSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum {
    public class RestorationCelebrationWindow : BaseView, IRestorationCelebrationWindow {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _playButton;

        [SerializeField] private TextMeshProUGUI _remainingTime;
        [SerializeField] private Image _progressImage;
        [SerializeField] private Image _progressPoseidonImage;

        [SerializeField] private ComponentLocalizator _captionText;
        [SerializeField] private ComponentLocalizator _contentText;

        [SerializeField] private RewardTipsInfoComponent _rewardTipsInfoComponent;

        [SerializeField] private List<CelebrationWindowRewardItemView> _rewardsList;
        [SerializeField] private RuleVisualComponent _ruleVisualComponent;
        [SerializeField] private RuleVisualRewardsComponent _ruleVisualRewardsComponent;

        /// <summary>
        /// Holds the last value given to SetRemainingTime, in seconds.
        /// </summary>
        public int Time { get; private set; }

        private readonly List<CelebrationRewardFullInfo> _rewardInfoList = new List<CelebrationRewardFullInfo>();

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0) {
            binder.BindSource(EventSources.WND_POSEIDON_RESTORATION_CLOSE, new ButtonEventSource(_closeButton));
            binder.BindSource(EventSources.WND_POSEIDON_RESTORATION_PLAY, new ButtonEventSource(_playButton));
        }

        public override void RegisterManagedUIElements(IWindow owner) { }

        public void Init(List<CelebrationRewardFullInfo> rewardInfoList, int totalProgress) {
            // AddRange appends rather than replaces, so a second Init call leaves the earlier
            // entries first. CheckRewards reads from this list by index.
            _rewardInfoList.AddRange(rewardInfoList);

            _rewardTipsInfoComponent.Init(rewardInfoList);

            _ruleVisualComponent.Init(totalProgress);
            _ruleVisualRewardsComponent.Init(_rewardInfoList);

            CheckRewards();
        }

        public void SetRemainingTime(int time) {
            Time = time;
            // For example, 3725 seconds becomes a TimeSpan of 1 h 2 min 5 s before Utils formats
            // it.
            this._remainingTime.text = Utils.GetSpanString(System.TimeSpan.FromSeconds(time));
        }

        public void SetProgress(float progress) {
            _progressImage.fillAmount = progress;

            // The same progress value drives both bars: the plain image through fillAmount, the
            // second image through its material.
            _progressPoseidonImage.material.SetFloat("_FillAmount", progress);
        }

        public void SetProgressFillSprite(Sprite sprite) {
            _progressPoseidonImage.sprite = sprite;
        }

        public void SetProgressBgSprite(Sprite sprite) {
            _progressPoseidonImage.material.SetTexture("_OldTex", sprite.texture);
        }

        public void SetFillAmountAngel(float fillAmountAngel) {
            _progressPoseidonImage.material.SetFloat("_FillAmountAngel", fillAmountAngel);
        }

        public void SetCaptionTextKey(string key) {
            _captionText.SetKey(key);
        }

        public void SetContentTextKey(string key) {
            _contentText.SetKey(key);
        }

        private void OnDestroy() {
            _progressPoseidonImage.material.SetTexture("_OldTex", null);
            _progressPoseidonImage.sprite = null;
        }

        private void CheckRewards() {
            foreach (var reward in _rewardsList) {
                // Each view takes the reward at its own position in _rewardsList. The data list
                // therefore needs at least as many entries as there are views, or the index lookup
                // throws.
                reward.Init(_rewardInfoList[_rewardsList.IndexOf(reward)].CelebrationRewardInfo);
            }
        }
    }
}
