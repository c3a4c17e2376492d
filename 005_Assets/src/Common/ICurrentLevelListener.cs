/*
 * Exposes the current level's chain type, its analytics string and the level number.
 */
using Match3Museum;

namespace Common {
	public interface ICurrentLevelListener {
		string ChainTypeAnalytics { get; }
		LevelChainType ChainType { get; }
		int LevelNumber { get; }
	}
}
