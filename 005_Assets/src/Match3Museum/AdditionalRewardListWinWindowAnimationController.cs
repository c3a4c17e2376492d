/*
 * Runs the win window's reward sequence. If a double reward is offered, Play starts only the
 * view's ad block, and the child currency animations wait for SetResultOfAd or ContinueAnimation;
 * otherwise Play starts them at once. Each child unsubscribes after its first finished event, and
 * once the finished count equals the list size the controller drops its ad subscription and calls
 * the base OnAnimationFinished. An after-win rewarded video hides the ad block and tweens the
 * coins to double. Init must run before Play, since it caches the view and the availability flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    public class AdditionalRewardListWinWindowAnimationController : WinWindowAnimationBaseController
    {
        /// <summary>
        /// Number of children that have reported finishing, compared against AnimationList.Count;
        /// it is never reset.
        /// </summary>
        private int _animationsAmount;
        private bool _canDoubleReward;
        private bool _mainAnimationsStarted;
        private AdditionalRewardListWinWindowAnimationView _view;

        public AdditionalRewardListWinWindowAnimationController(WinWindow winWindow, List<AdditionalRewardWinWindowAnimationWithCurrencyController> animationList, 
                   IAdManager adManager, ICoroutine coroutine, bool canSkipMainAnimation) : base(winWindow)
        {
            AnimationList = animationList;
            AdManager = adManager;
            Coroutine = coroutine;
            CanSkipMainAnimation = canSkipMainAnimation;
        }

        private List<AdditionalRewardWinWindowAnimationWithCurrencyController> AnimationList { get; set; }
        public IAdManager AdManager { get; private set; }
        public ICoroutine Coroutine { get; private set; }
        public bool CanSkipMainAnimation { get; private set; }
        public bool MainAnimationsStarted => _mainAnimationsStarted;

        public override void Init()
        {
            foreach (var item in AnimationList)
            {
                item.Init();
            }

            _view = WinWindow.AdditionalRewardListWinWindowAnimationView;

            _canDoubleReward = AdManager.IsDoubleRewardAvailable();

            // This subscription stays active until every child has finished and is removed in
            // CheckAnimationFinish.
            AdManager.ProcessRVComplete += AdManagerOnProcessRvComplete;
        }

        private void AdManagerOnProcessRvComplete(object sender, EventArgsGeneric<AdVideoSource> e)
        {
            // Only videos from the AfterWin source trigger the doubling; videos from any other
            // source are ignored.
            if (e.SomeObject == AdVideoSource.AfterWin)
            {
                _view.HideAdBlock();
                ShowDoubleMoneyReward();
            }
        }
       
        public void ShowDoubleMoneyReward()
        {
            Coroutine.StartCoroutine(ShowDoubleMoneyRewardCoroutine());
            
        }

        private IEnumerator ShowDoubleMoneyRewardCoroutine()
        {
            var totalTime = _view.DoublingTime;
            float time = 0;
            // Precondition: the list holds a Coins controller; Find returns the first match.
            var controller = AnimationList.Find(t => t.CurrencyItemType == CurrencyItemType.Coins);
            int money = controller.AddedAmount;
            while (time < totalTime)
            {
                // Example: money 100, DoublingTime 2, time 0.5 gives Lerp 125, floored to 125, so
                // the shown amount climbs from 100 toward 200.
                controller.AddedAmount = (int)Math.Floor(UnityEngine.Mathf.Lerp(money, money * 2, time / totalTime));
                controller.SetAddedValue(controller.AddedAmount);
                time += UnityEngine.Time.deltaTime;
                yield return null;
            }
            // The loop exits once time reaches totalTime, before the last step lands exactly on
            // the target, so the exact doubled value is set here.
            controller.AddedAmount = money * 2;
            controller.SetAddedValue(controller.AddedAmount);
            WinWindow.ShowSkip();
        }

        public override void Play()
        {
            _view.Init();

            // When a double reward is offered, the children are not started here; SetResultOfAd or
            // ContinueAnimation starts them later.
            if (_canDoubleReward)
            {
                _view.AnimationFinished += ViewOnAnimationFinished;
                _view.Play();
                return;
            }

            PlayAnimationInChildren();
        }

        private void ViewOnAnimationFinished(object sender, EventArgs eventArgs)
        {
            // This only detaches the handler; progress depends on those external calls.
            _view.AnimationFinished -= ViewOnAnimationFinished;
        }

        private void PlayAnimationInChildren()
        {
            // Exposed through MainAnimationsStarted so callers can tell whether the children are
            // running.
            _mainAnimationsStarted = true;

	        if (CanSkipMainAnimation)
	        {
		        WinWindow.ShowSkip();
	        }
	        
            AnimationList.ForEach(t =>
            {
                t.AnimationFinished += OnInnerAnimationFinished;
                t.Play();
            });
        }

        private void OnInnerAnimationFinished(object sender, EventArgs eventArgs)
        {
            (sender as AdditionalRewardWinWindowAnimationWithCurrencyController).AnimationFinished -=
                OnInnerAnimationFinished;
            // Example: with three children, the third finish makes the count 3, which equals Count
            // and completes the window.
            _animationsAmount++;
            CheckAnimationFinish();
        }

        private void CheckAnimationFinish()
        {
            if (_animationsAmount == AnimationList.Count)
            {
                AdManager.ProcessRVComplete -= AdManagerOnProcessRvComplete;

                OnAnimationFinished();
            }
        }

        public void SetResultOfAd(bool show)
        {
            if (show)
            {
                // Availability is checked again here rather than using the cached flag. If the
                // video plays, the children are not started on this path; the ad completion
                // handler doubles the coins instead.
                if (AdManager.IsDoubleRewardAvailable())
                {
                    AdManager.ShowVideoToDoubleRewardsAfterWin();
                }
                else
                {
                    // The ad was accepted but is unavailable, so this falls back to the plain
                    // sequence, the same as declining.
                    _view.HideAdBlock();
                    PlayAnimationInChildren();
                }
            }
            else
            {
                _view.HideAdBlock();
                PlayAnimationInChildren();
            }
        }

        public void SetDoubleRewardAvailability(bool isAvailable)
        {
            _view.SetDoubleRewardAvailability(isAvailable);
        }

        public void ContinueAnimation()
        {
            PlayAnimationInChildren();
        }
    }
}
