/*
 * Enable behaviour choices, numbered 0 to 2 starting from DoNothing.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }
}
