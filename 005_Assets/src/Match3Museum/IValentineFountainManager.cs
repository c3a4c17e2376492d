namespace Match3Museum
{
    /// <summary>
    /// The Valentine fountain's score, the story's "fountainscore" variable.
    /// </summary>
    public interface IValentineFountainManager
    {
        void Reset();
    }
}
