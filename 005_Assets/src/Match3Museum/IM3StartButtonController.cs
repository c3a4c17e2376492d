namespace Match3Museum
{
    /// <summary>
    /// The start button of the mode or event in use; the aggregator hands on the current one.
    /// </summary>
    public interface IM3StartButtonController
    {
        void HandleClick();
    }
}
