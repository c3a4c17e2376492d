/// <summary>
/// None is 0, no objective; any other member's name is an objective id.
/// </summary>
public enum ObjectiveType
{
    None = 0
}
