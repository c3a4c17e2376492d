namespace Match3Museum
{
    /// <summary>
    /// Read as flags: a status counts as finished when it includes Done.
    /// </summary>
    [System.Flags]
    public enum ObjectiveStatus
    {
        Done = 1
    }
}
