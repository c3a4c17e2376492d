/// <summary>
/// Goal kinds; DescriptionEx attaches a display text to each member.
/// </summary>
public enum TypeOfGoal
{
    [DescriptionEx("не задан")]
    Undefined,

    [DescriptionEx("идти к точке")]
    MoveToPoint
}
