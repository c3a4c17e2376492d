/// <summary>
/// Kinds of timer; a kind together with an id forms a timer's key.
/// </summary>
public enum TimerType
{
    IdleAnimation
}
