/*
 * Holds two commands that each call Reset on one Valentine service, the plan or the fountain
 * manager, and complete right after the call returns.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Match3Museum;

namespace Common
{
    public class ResetValentinePlanCommand : Command
    {
        private readonly IValentinePlan _valentinePlan;

        public ResetValentinePlanCommand(IValentinePlan valentinePlan)
        {
            _valentinePlan = valentinePlan;
        }

        public override void Do()
        {
            _valentinePlan.Reset();
            OnDone();
        }
    }

    /// <summary>
    /// Built the same way as ResetValentinePlanCommand, with the fountain manager as its only
    /// dependency.
    /// </summary>
    public class ResetValentineFountainManager : Command
    {
        private readonly IValentineFountainManager _valentineFountainManager;

        public ResetValentineFountainManager(IValentineFountainManager valentineFountainManager)
        {
            _valentineFountainManager = valentineFountainManager;
        }

        public override void Do()
        {
            _valentineFountainManager.Reset();
            OnDone();
        }
    }
}
