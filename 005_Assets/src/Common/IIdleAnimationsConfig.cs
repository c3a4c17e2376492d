/*
 * Returns idle animation data for a gender given as a bool.
 */
using Match3Museum;

namespace Common {
	public interface IIdleAnimationsConfig {
		AnimationIdleData[] GetAnimationsByGender(bool gender);
	}
}
