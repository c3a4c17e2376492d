/*
 * Resets the losing streak kept for one level chain type through the streak manager and completes
 * at once. The chain type is fixed when the command is created.
 */
namespace Common
{
    public class ResetLevelLosingStreakCommand : Command
    {
        private readonly ILevelLosingStreakManager _levelLosingStreakManager;
        private readonly Match3Museum.LevelChainType _levelChainType;

        public ResetLevelLosingStreakCommand(ILevelLosingStreakManager levelLosingStreakManager, Match3Museum.LevelChainType levelChainType)
        {
            _levelLosingStreakManager = levelLosingStreakManager;
            _levelChainType = levelChainType;
        }

        public override void Do()
        {
            _levelLosingStreakManager.ResetStreak(_levelChainType);
            OnDone();
        }
    }
}
