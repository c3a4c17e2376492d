namespace Match3Museum
{
    /// <summary>
    /// A story task, known by its objective type.
    /// </summary>
    public interface IObjective
    {
        string ObjectiveType { get; }
    }
}
