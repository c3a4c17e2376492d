/*
 * Why a complex timer stopped, with the same three members as CelebrationEndReasons.
 */
namespace Assets.External.Match3.scripts._api.Celebrations
{
    public enum ComplexTimerCompletionReasons
    {
        Unknown,
        TimeIsUp,
        Completed,
    }
}
