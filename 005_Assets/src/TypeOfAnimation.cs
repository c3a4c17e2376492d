/// <summary>
/// Set in the inspector on animation entries; no member is named in code.
/// </summary>
public enum TypeOfAnimation
{
}
