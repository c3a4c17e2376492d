/// <summary>
/// Goal selector kinds; DescriptionEx attaches a display text to each member.
/// </summary>
public enum TypeOfGoalSelector
{
    [DescriptionEx("не задан")]
    Undefined,

    [DescriptionEx("Narrative")]
    Narrative
}
