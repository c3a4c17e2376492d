/*
 * Why a celebration ended; Unknown is the zero default value.
 */
namespace Assets.External.Match3.scripts._api.Celebrations
{
    public enum CelebrationEndReasons
    {
        Unknown,
        TimeIsUp,
        Completed,
    }
}
