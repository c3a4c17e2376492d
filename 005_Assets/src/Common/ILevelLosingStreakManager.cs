/*
 * Tracks a losing streak for each level chain type. The streak is updated by losses and
 * completions and can be reset explicitly.
 */
using Match3Museum;

namespace Common {
	public interface ILevelLosingStreakManager {
		int GetLosingStreak(LevelChainType chainType);
		void LoseLevel(LevelChainType chainType);
		void CompleteLevel(LevelChainType chainType);
		void ResetStreak(LevelChainType levelChainType);
	}
}
