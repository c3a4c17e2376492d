namespace Match3Museum
{
    /// <summary>
    /// Kinds of calls a tutorial step may take through Handle.
    /// </summary>
    public enum TutorialHandler
    {
    }
}
