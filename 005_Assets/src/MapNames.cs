/// <summary>
/// none is 0, the value for no map. Maps are saved as numbers and as names.
/// </summary>
public enum MapNames
{
    none,
    general_museum,
    egypt
}
