/*
 * Holds, for one celebration, the check storages that govern launching and restarting it, together
 * with the celebration itself.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Match3Museum;

namespace Assets.scripts.Common.States
{
    public class CelebrationConditionData
    {
        public CelebrationConditionData()
        {
        }

        public IBaseChecksStorage LaunchCondition { get; set; }

        public IBaseChecksStorage RestartCondition { get; set; }

        public IImprovedCelebration Celebration { get; set; }
    }
}
