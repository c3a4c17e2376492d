/*
 * Decides whether every reward of one celebration type is settled. The manager's RewardsReceived
 * and RewardsUpdated events both trigger a re-query of that type's reward list. CanExecute becomes
 * true only when no reward is still waiting to be taken.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Match3Museum;
using System;
using System.Linq;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class AllRewardsReceivedCondition : ScenarioCondition
    {
        private readonly ICelebrationRewardsManager _celebrationRewardsManager;
        private readonly CelebrationTypeInfo _celebrationTypeInfo;

        public AllRewardsReceivedCondition(ICelebrationRewardsManager celebrationRewardsManager,
            CelebrationTypeInfo celebrationTypeInfo)
        {
            _celebrationRewardsManager = celebrationRewardsManager;
            _celebrationTypeInfo = celebrationTypeInfo;
        }

        public override void StartListen()
        {
            _celebrationRewardsManager.RewardsReceived += CelebrationRewardsManagerOnRewardsReceived;
            _celebrationRewardsManager.RewardsUpdated += CelebrationRewardsManagerOnRewardsUpdated;
            base.StartListen();
        }

        private void CelebrationRewardsManagerOnRewardsUpdated(object sender, EventArgs eventArgs)
        {
            CheckExecuteStatus();
        }

        private void CelebrationRewardsManagerOnRewardsReceived(object sender, EventArgs eventArgs)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _celebrationRewardsManager.RewardsReceived -= CelebrationRewardsManagerOnRewardsReceived;
            _celebrationRewardsManager.RewardsUpdated -= CelebrationRewardsManagerOnRewardsUpdated;
        }

        protected override void CheckExecuteStatus()
        {
            var rewards = _celebrationRewardsManager.GetRewardListForCelebrationTypeInfo(_celebrationTypeInfo);
            // A reward counts as settled if it cannot be taken or is already taken. For example,
            // [CanTake=false], [CanTake=true, IsTaken=true] gives true, while adding
            // [CanTake=true, IsTaken=false] gives false. An empty list gives true.
            CanExecute = rewards.All(p => !p.CanTakeReward || p.IsTaken);
        }
    }
}
