/*
 * Runs a non-modal window that animates a coin reward flowing into the player's current money.
 * Show creates the view, reads the starting current amount and reward from args, and subscribes to
 * view and UI manager events. When the view raises Open, it plays a sound and starts a shared
 * animation manager, whose per-step events count the reward down and the current amount up. When
 * all moves finish, it detaches those handlers and triggers the hide animation, and the view's
 * CloseFinished event then closes the controller. The window also closes on escape or when another
 * window becomes top, and OnClose detaches the handlers it added.
 */
using System;
using System.Collections.Generic;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    public class ThanksForWatchingWindowController : Window
    {
        private ThanksForWatchingWindow _window;

        /// <summary>
        /// Displayed counters: a step of 10 with reward 50 and current 100 shows reward 40 and
        /// current 110.
        /// </summary>
        private int _currentMoney;
        private int _rewardMoney;

        private readonly IAudioManager _audioManager;
        private readonly IUIManager _uiManager;
        private readonly IAnimationMoveHolderManager _animationMoveHolderManager;
        
        public ThanksForWatchingWindowController(LogicAtomWindow typeWnd, IAudioManager audioManager, IUIManager uiManager, IAnimationMoveHolderManager animationMoveHolderManager)
        {
            _audioManager = audioManager;
            _uiManager = uiManager;
            _animationMoveHolderManager = animationMoveHolderManager;
        }

        public override bool IsModal
        {
            get { return false; }
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.THANKS_FOR_WATCHING_WINDOW; }
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
            
            _window = CreateView<ThanksForWatchingWindow>(binder, "ThanksForWatchingWindow");

            _window.Open += WndOnOpen;
            _window.CloseStarted += WndOnCloseStarted;
            _window.CloseFinished += WindowOnCloseFinished;

            // A missing key leaves the field at its earlier value, which is 0 on a first show; a
            // present value must be a boxed int or the cast throws.
            if (args.ContainsKey(TypeOfParam.CurrentMoney))
            {
                _currentMoney = (int) args[TypeOfParam.CurrentMoney];
            }
            if (args.ContainsKey(TypeOfParam.Reward))
            {
                _rewardMoney = (int) args[TypeOfParam.Reward];
            }

            _window.SetCurrentAmount(_currentMoney);
            _window.SetReward(_rewardMoney);
            
            _uiManager.TopWindowChanged += HandleTopWindowChanged;
        }

        private void WindowOnCloseFinished(object sender, EventArgs eventArgs)
        {
            Close(LogicAtomWindowResult.Undefined);
        }

        private void WndOnOpen(object sender, EventArgs eventArgs)
        {
            _audioManager.PlayFx("Audio/ui/pop-up_task_down");

            _animationMoveHolderManager.AddedValueIncreased += AnimationMoveHolderManagerOnAddedValueIncreased;
            _animationMoveHolderManager.RemovedValueDecreased += AnimationMoveHolderManagerOnRemovedValueDecreased;
            _animationMoveHolderManager.AllMovesDone += AnimationMoveHolderManagerOnAllMovesDone;
            
            // Moves the reward coins from MoneyParent's position toward CurrentMoneyParent, tagged
            // with MoneyAfterVideo so the handlers can recognise them.
            _animationMoveHolderManager.StartAnimation(AnimationMoveHolderSource.MoneyAfterVideo, CurrencyItemType.Coins, _rewardMoney, _window.MoneyParent.position, _window.transform,_window.CurrentMoneyParent);
        }
        private void AnimationMoveHolderManagerOnAllMovesDone(object sender, EventArgsGeneric<AnimationMoveHolderSource> e)
        {
            // The animation manager is shared, so completions from other sources are ignored and
            // only this window's transfer triggers the hide.
            if (e.SomeObject == AnimationMoveHolderSource.MoneyAfterVideo)
            {
                _animationMoveHolderManager.AddedValueIncreased -= AnimationMoveHolderManagerOnAddedValueIncreased;
                _animationMoveHolderManager.RemovedValueDecreased -= AnimationMoveHolderManagerOnRemovedValueDecreased;
                _animationMoveHolderManager.AllMovesDone -= AnimationMoveHolderManagerOnAllMovesDone;
                // Handlers are removed before hiding so later animation events can no longer
                // change the counters.
                _window.StartHideAnimation();
            }
            
        }

        private void AnimationMoveHolderManagerOnRemovedValueDecreased(object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            if (e.SomeFirstObject == AnimationMoveHolderSource.MoneyAfterVideo)
            {
                // Subtracts each step's amount, so the reward reaches 0 once every step is counted
                // and the view then hides its reward group.
                _rewardMoney -= e.SomeSecondObject;
                _window.SetReward(_rewardMoney);
            }
        }

        private void AnimationMoveHolderManagerOnAddedValueIncreased(object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            if (e.SomeFirstObject == AnimationMoveHolderSource.MoneyAfterVideo)
            {
                _currentMoney += e.SomeSecondObject;
                _window.SetCurrentAmount(_currentMoney);
            }
            
        }

        private void WndOnCloseStarted(object sender, EventArgs eventArgs)
        {
            _audioManager.PlayFx("Audio/ui/pop-up_task_up");
        }

        /// <summary>
        /// Runs on every close path, including escape or losing top position before the animation
        /// ends.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            _uiManager.TopWindowChanged -= HandleTopWindowChanged;

            _window.Open -= WndOnOpen;
            _window.CloseStarted -= WndOnCloseStarted;

            // Removing these again covers a close that happens before AllMovesDone fired; removing
            // a handler that is not subscribed has no effect.
            _animationMoveHolderManager.AddedValueIncreased -= AnimationMoveHolderManagerOnAddedValueIncreased;
            _animationMoveHolderManager.RemovedValueDecreased -= AnimationMoveHolderManagerOnRemovedValueDecreased;
            _animationMoveHolderManager.AllMovesDone -= AnimationMoveHolderManagerOnAllMovesDone;

            _window = null;
        }


        private void HandleTopWindowChanged(object sender, EventArgsGeneric<IWindow> e)
        {
            // Any other window becoming top closes this one immediately, even mid-animation.
            if (e.SomeObject != this)
            {
                Close(LogicAtomWindowResult.Undefined);
            }
        }

        public override bool EscapeClick()
        {
            // Escape closes the window at once without waiting for the coin animation.
            Close(LogicAtomWindowResult.Undefined);
            return false;
        }

        /// <summary>
        /// The view has no interactive elements to bind and reports everything through its events.
        /// </summary>
        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
        }
    }
}
