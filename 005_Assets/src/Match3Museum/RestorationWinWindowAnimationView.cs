/*
 * Wraps a WinWindowPoseidonEventPart and re-raises its three events to its own subscribers. Init
 * passes the reward list, progress values, sprites and fill angle to the part. Play shows the
 * window, subscribes to the part's events and starts its animation. When the part reports that it
 * has finished, the view relays that event and removes all three subscriptions.
 */
using Common;
using DG.Tweening;
using System;
using System.Collections.Generic;
using TheraBytes.BetterUi;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class RestorationWinWindowAnimationView : MonoBehaviour
    {
        public event EventHandler EventPartAnimationFinished;

        public event EventHandler PoseidonEventHammerAnimationStarted;

        public event EventHandler<EventArgsGeneric<CelebrationRewardSearchInfo>> OpenRewardButtonClicked;

        [SerializeField]
        private GameObject _poseidon;

        [SerializeField]
        private WinWindowPoseidonEventPart _poseidonEventPart;

        /// <summary>
        /// The time text goes to the event part unchanged.
        /// </summary>
        public void SetPoseidonCelebrationTime(string timeString) {
            _poseidonEventPart.SetEventTime(timeString);
        }

        public void Init(List<CelebrationRewardFullInfo> rewardInfoList, int currentProgress, int totalProgress, string subtype, Sprite progressFillSprite, Sprite progressBgSprite, float fillAmountAngel, bool showEffect)
        {
            _poseidonEventPart.Init(rewardInfoList, currentProgress, totalProgress, subtype, showEffect);
            _poseidonEventPart.SetProgressFillSprite(progressFillSprite);
            _poseidonEventPart.SetProgressBgSprite(progressBgSprite);
            _poseidonEventPart.SetFillAmountAngel(fillAmountAngel);
        }

        /// <summary>
        /// The parent object is activated before _poseidon, so the whole window becomes visible.
        /// The handlers are attached before ActivateCelebrationPart, so any event the part raises
        /// during that call is already relayed.
        /// </summary>
        public void Play(int oldProgress, int newProgress, int totalProgress)
        {
            transform.parent.gameObject.SetActive(true);
            _poseidon.SetActive(true);

            _poseidonEventPart.EventPartAnimationFinished += OnEventPartFinished;            
            _poseidonEventPart.OpenRewardButtonClicked += OnOpenRewardButtonClicked;
            _poseidonEventPart.PoseidonEventHammerAnimationStarted += OnHammerAnimationStarted;
           
            _poseidonEventPart.ActivateCelebrationPart(oldProgress, newProgress, totalProgress);
        }

        /// <summary>
        /// The finished event is relayed first, then all three handlers are detached. This balances
        /// the subscriptions made in Play, so the next Play does not add a second copy of each
        /// handler.
        /// </summary>
        protected void OnEventPartFinished(object sender, EventArgs eventArgs)
        {
            EventPartAnimationFinished?.Invoke(sender, eventArgs);
            _poseidonEventPart.EventPartAnimationFinished -= OnEventPartFinished;            
            _poseidonEventPart.OpenRewardButtonClicked -= OnOpenRewardButtonClicked;
            _poseidonEventPart.PoseidonEventHammerAnimationStarted -= OnHammerAnimationStarted;
        }

        /// <summary>
        /// The part's sender and reward search info are passed on unchanged.
        /// </summary>
        protected void OnOpenRewardButtonClicked(object sender, EventArgsGeneric<CelebrationRewardSearchInfo> e)
        {
            OpenRewardButtonClicked?.Invoke(sender, e);
        }

        protected void OnHammerAnimationStarted(object sender, EventArgs eventArgs)
        {
            PoseidonEventHammerAnimationStarted?.Invoke(sender, eventArgs);
        }
    }
}
