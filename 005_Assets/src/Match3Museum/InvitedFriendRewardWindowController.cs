/*
 * Controller for the invited-friend reward popup. Show creates the view and seeds a counter with
 * the reward for being invited. OK subscribes to the animation manager, starts a coin animation
 * from the view's money transform, adds the reward and hides the window. Progress events tagged
 * RewardForBeingInvitedFriend lower the counter and the label. The matching completion event
 * detaches both handlers and closes the window.
 */
using System.Collections.Generic;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    public class InvitedFriendRewardWindowController : Window
    {
        private readonly IGetSocialManager _getSocialManager;
        private readonly IAnimationMoveHolderManager _animationMoveHolderManager;
        private IInvitedFriendRewardWindow _window;
        /// <summary>
        /// The value shown on the label, reduced by each progress event for this source.
        /// </summary>
        private int _currentRewardAmount;

        public InvitedFriendRewardWindowController(LogicAtomWindow type, IGetSocialManager getSocialManager, IAnimationMoveHolderManager animationMoveHolderManager)
        {
            this._getSocialManager = getSocialManager;
            this._animationMoveHolderManager = animationMoveHolderManager;
        }

        public override bool IsModal => true;

        public override LogicAtomWindow TypeWindow => LogicAtomWindow.INVITED_FRIEND_REWARD_WINDOW;

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_INVITED_FRIEND_REWARD_OK, (a, b) => true, this.OnCloseClick);
        }

        private void OnCloseClick(int obj)
        {
            // The handlers stay attached until the completion handler for this source removes
            // them.
            this._animationMoveHolderManager.AllMovesDone += this.AnimationMoveHolderManagerOnAllMovesDone;
            this._animationMoveHolderManager.RemovedValueDecreased += this.AnimationMoveHolderManagerOnRemovedValueDecreased;

            // The animated amount is taken from RewardForBeingInvitedFriend before
            // AddRewardForBeingInvited runs.
            this._animationMoveHolderManager.StartAnimation(AnimationMoveHolderSource.RewardForBeingInvitedFriend,
                CurrencyItemType.Coins, this._getSocialManager.RewardForBeingInvitedFriend.Amount, this._window.MoneyTransform.position);

            this._getSocialManager.AddRewardForBeingInvited();

            // Hiding instead of closing leaves the handlers able to update the label and close the
            // window later.
            this.Hide();
        }

        private void AnimationMoveHolderManagerOnRemovedValueDecreased(
            object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            // Events for other sources share this manager and are skipped.
            if (e.SomeFirstObject == AnimationMoveHolderSource.RewardForBeingInvitedFriend)
            {
                // For example, with a reward of 50 and events reporting 20, 20 and 10, the label
                // shows 30, 10 and then 0.
                this._currentRewardAmount -= e.SomeSecondObject;
                this._window.SetReward(this._currentRewardAmount);
            }
        }

        private void AnimationMoveHolderManagerOnAllMovesDone(object sender,
            EventArgsGeneric<AnimationMoveHolderSource> e)
        {
            if (e.SomeObject == AnimationMoveHolderSource.RewardForBeingInvitedFriend)
            {
                // Both handlers are detached before closing so no later event touches this window.
                this._animationMoveHolderManager.AllMovesDone -= this.AnimationMoveHolderManagerOnAllMovesDone;
                this._animationMoveHolderManager.RemovedValueDecreased -= this.AnimationMoveHolderManagerOnRemovedValueDecreased;

                this.Close(LogicAtomWindowResult.Undefined);
            }
        }

        public override void Show(
            UIBinder<EventSources> binder,
            ILocalizationManager localizationManager,
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            this._window = this.CreateView<InvitedFriendRewardWindow>(binder, "InvitedFriendRewardWindow", GUILayer.Popups);

            // The counter starts at the full reward and is lowered only by the decrease handler.
            this._currentRewardAmount = this._getSocialManager.RewardForBeingInvitedFriend.Amount;

            this._window.SetReward(this._currentRewardAmount);

        }
    }
}
