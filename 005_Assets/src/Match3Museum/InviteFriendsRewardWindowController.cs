/*
 * Controller for the invite-friends reward popup. Show creates the view and copies the current
 * reward amount into a local counter. Pressing OK subscribes to the animation manager, starts a
 * coin animation from the view's money transform, grants the reward and hides the window. Progress
 * events for this source lower the counter and refresh the label. When all moves for this source
 * are done, the handlers are removed and the window closes.
 */
using System.Collections.Generic;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    public class InviteFriendsRewardWindowController : Window
    {
        private readonly IGetSocialManager _getSocialManager;
        private readonly IAnimationMoveHolderManager _animationMoveHolderManager;
        private IInviteFriendsRewardWindow _window;
        /// <summary>
        /// The amount still shown on the label. It starts at the full reward and drops as coins fly
        /// off.
        /// </summary>
        private int _currentRewardAmount;

        public InviteFriendsRewardWindowController(LogicAtomWindow type, IGetSocialManager getSocialManager, IAnimationMoveHolderManager animationMoveHolderManager)
        {
            this._getSocialManager = getSocialManager;
            this._animationMoveHolderManager = animationMoveHolderManager;
        }

        public override bool IsModal => true;

        public override LogicAtomWindow TypeWindow => LogicAtomWindow.INVITE_FRIENDS_REWARD_WINDOW;

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_INVITE_FRIENDS_REWARD_OK, (a, b) => true, this.OnCloseClick);
        }

        private void OnCloseClick(int obj)
        {
            // The handlers are attached here and detached only in the all-moves-done handler.
            this._animationMoveHolderManager.AllMovesDone += this.AnimationMoveHolderManagerOnAllMovesDone;
            this._animationMoveHolderManager.RemovedValueDecreased += this.AnimationMoveHolderManagerOnRemovedValueDecreased;

            // The animated amount is read here, before AddRewardForFriends is called on the next
            // step.
            this._animationMoveHolderManager.StartAnimation(AnimationMoveHolderSource.RewardsForGetSocialFriends,
                CurrencyItemType.Coins, this._getSocialManager.GetCurrentReward().Amount, this._window.MoneyTransform.position);

            this._getSocialManager.AddRewardForFriends();

            // Hide, not Close, keeps the controller alive so its handlers can update the label and
            // close the window when the animation ends.
            this.Hide();
        }

        private void AnimationMoveHolderManagerOnRemovedValueDecreased(
            object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            // The manager raises these events for every source, so events from other sources are
            // ignored.
            if (e.SomeFirstObject == AnimationMoveHolderSource.RewardsForGetSocialFriends)
            {
                // For example, with a reward of 100 and four events each reporting 25, the label
                // shows 75, 50, 25 and then 0.
                this._currentRewardAmount -= e.SomeSecondObject;
                this._window.SetReward(this._currentRewardAmount);
            }
        }

        private void AnimationMoveHolderManagerOnAllMovesDone(object sender,
            EventArgsGeneric<AnimationMoveHolderSource> e)
        {
            if (e.SomeObject == AnimationMoveHolderSource.RewardsForGetSocialFriends)
            {
                // Unsubscribing before Close keeps later events from reaching a closed window.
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

            this._window = this.CreateView<InviteFriendsRewardWindow>(binder, "InviteFriendsRewardWindow", GUILayer.Popups);

            // The counter is set here and lowered only by the decrease handler.
            this._currentRewardAmount = this._getSocialManager.GetCurrentReward().Amount;

            this._window.Init(this._getSocialManager.GetNewInvitedFriendsAmount());
            this._window.SetReward(this._currentRewardAmount);

        }
    }
}
