/*
 * Three checks on a celebration state, each stricter than the last: first any state except
 * Inactive, then one that also excludes Prepare and Dispose, then one that also excludes LastCall.
 */
namespace Assets.scripts.Common.States
{
    public static class CelebrationStatesUtils
    {
        public static bool IsActive(this CelebrationStates state)
        {
            return state != CelebrationStates.Inactive;
        }

        public static bool IsActiveForPlayer(this CelebrationStates state)
        {
            return state != CelebrationStates.Inactive && state != CelebrationStates.Dispose && state != CelebrationStates.Prepare;
        }

        public static bool IsActiveForPlayerVisually(this CelebrationStates state)
        {
            // LastCall still counts as active for the player, but not as visible.
            return state != CelebrationStates.Inactive && state != CelebrationStates.Dispose && state != CelebrationStates.Prepare && state != CelebrationStates.LastCall;
        }
    }
}
