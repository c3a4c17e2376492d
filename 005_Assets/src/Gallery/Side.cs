namespace Gallery
{
    /// <summary>
    /// The value indexes a fragment's mask slots, 0 to 3 in this order.
    /// </summary>
    public enum Side
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }
}
