/// <summary>
/// Goal action lists store these as ints; no member is named in code.
/// </summary>
public enum TypeOfAIAction
{
}
