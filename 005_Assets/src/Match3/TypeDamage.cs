namespace Match3
{
    /// <summary>
    /// Flags: an item lists the kinds of damage it takes, and a hit counts when any bit matches.
    /// </summary>
    [System.Flags]
    public enum TypeDamage
    {
        Shovel = 1,
        SpecialDestroyAnimation = 2,
        Match = 4,
        Bomb = 8,
        Lightning = 16
    }
}
