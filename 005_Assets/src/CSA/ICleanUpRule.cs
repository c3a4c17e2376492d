/*
 * Given the full list of file names, returns the subset that the rule selects for removal.
 */
using System.Collections.Generic;

namespace CSA {
	public interface ICleanUpRule {
		List<string> GetFilesToRemove(List<string> allFiles);
	}
}
