using System;

/// <summary>
/// A named point a character can walk to; points are told apart by name.
/// </summary>
[Serializable]
public class CharacterPointData
{
    public string pointName = string.Empty;
}
