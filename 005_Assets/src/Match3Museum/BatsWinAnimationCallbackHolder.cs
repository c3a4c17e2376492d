/*
 * Passes reward-animation events for the bats source to the win window. Increase and decrease
 * events change the window's additional reward value by the event's amount. Events tagged with any
 * other source are ignored.
 */
using System;
using Common;

namespace Match3Museum
{
    public  class BatsWinAnimationCallbackHolder : WinAnimationCallbackHolderBase
    {
        public BatsWinAnimationCallbackHolder(WinWindow window, Action onAllMovesDone) : base(window, onAllMovesDone)
        {
        }

        public override AnimationMoveHolderSource AnimationMoveHolderSource => AnimationMoveHolderSource.RewardsAfterM3Bats;

        /// <summary>
        /// Adds nothing to the base handling of the all-moves-done event.
        /// </summary>
        public override void AnimationOnAllMovesDone(object sender, EventArgsGeneric<AnimationMoveHolderSource> e)
        {
            base.AnimationOnAllMovesDone(sender, e);
        }
        
        public override void AnimationOnAddedValueIncreased(object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            // The source check turns events from other sources into no-ops. An event for this
            // source carrying 5 adds 5.
            if (e.SomeFirstObject == AnimationMoveHolderSource)
            {
                Window.AddAdditionalRewardValue(e.SomeSecondObject);
            }
        }
        
        public override void AnimationOnRemovedValueDecreased(object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            if (e.SomeFirstObject == AnimationMoveHolderSource)
            {
                Window.RemoveAdditionalRewardValue(e.SomeSecondObject);
            }
        }
    }
}
