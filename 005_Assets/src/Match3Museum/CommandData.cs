namespace Match3Museum
{
    /// <summary>
    /// Command settings of one character action.
    /// </summary>
    public class CommandData
    {
    }
}
