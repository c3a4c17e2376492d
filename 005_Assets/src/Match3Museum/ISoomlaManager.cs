namespace Match3Museum
{
    /// <summary>
    /// Crash and analytics reporting, started when the manager is built.
    /// </summary>
    public interface ISoomlaManager
    {
    }
}
