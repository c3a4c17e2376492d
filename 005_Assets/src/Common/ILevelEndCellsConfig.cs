/*
 * Config that lists level-end cell item ids.
 */
using System.Collections.Generic;

namespace Common {
	public interface ILevelEndCellsConfig {
		List<LevelEndCellsItemId> Items { get; }
	}
}
