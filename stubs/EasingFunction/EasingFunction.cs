// Stand-in for EasingFunction (the public easing-functions script the game uses for camera moves; outside code, not rebuilt): the linear ease, the one the game names.
public static class EasingFunction
{
    public enum Ease
    {
        Linear
    }

    public delegate float Function(float start, float end, float value);

    public static Function GetEasingFunction(Ease easingFunction)
    {
        return (start, end, value) => start + (end - start) * value;
    }
}
