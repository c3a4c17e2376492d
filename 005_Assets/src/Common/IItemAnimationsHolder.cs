/*
 * Returns the AnimationClip for a struct animation key.
 */
using UnityEngine;

namespace Common {
	public interface IItemAnimationsHolder<LogicAtomAnimation> where LogicAtomAnimation : struct {
		AnimationClip GetAnimationByType(LogicAtomAnimation tp);
	}
}
