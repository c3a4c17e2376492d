/*
 * Describes one idle option: the group id it belongs to, the delay before it plays, and the
 * animation ids to choose from.
 */
namespace Common {
    public class IdleAnimationsInfo {

        public string UniqueId { get; private set; }

        public float Period { get; private set; }

        public string[] AnimationsIds { get; private set; }

        public IdleAnimationsInfo(string uniqueId, float period, string[] animationsIds) {
            UniqueId = uniqueId;
            Period = period;
            AnimationsIds = animationsIds;
        }

    }
}
