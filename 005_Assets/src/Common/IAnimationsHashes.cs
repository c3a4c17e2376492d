/*
 * Maps a struct animation key to an int hash.
 */
using UnityEngine;

namespace Common {
	public interface IAnimationsHashes<LogicAtomAnimation> where LogicAtomAnimation : struct {
		int GetHashByAnimations(LogicAtomAnimation anim);
	}
}
