namespace Match3Museum
{
    /// <summary>
    /// One entry of the cheat menu.
    /// </summary>
    public class CheatItem
    {
    }
}
