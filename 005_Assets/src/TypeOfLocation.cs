/// <summary>
/// Location kinds; count comes after the last real member, so it equals 1.
/// </summary>
public enum TypeOfLocation
{
    Undefined = 0,

    count
}
