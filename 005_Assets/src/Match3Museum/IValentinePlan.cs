namespace Match3Museum
{
    /// <summary>
    /// The task the player works on in the Valentine event's story chain.
    /// </summary>
    public interface IValentinePlan
    {
        void Reset();
    }
}
