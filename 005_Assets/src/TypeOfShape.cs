/// <summary>
/// Shape kinds: Undefined 0, Circle 1, Square 2.
/// </summary>
public enum TypeOfShape
{
    Undefined = 0,

    Circle,

    Square
}
