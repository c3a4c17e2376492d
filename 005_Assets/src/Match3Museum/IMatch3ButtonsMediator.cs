namespace Match3Museum
{
    /// <summary>
    /// The state of the match-3 screen's buttons that the event mechanics set for a level.
    /// </summary>
    public interface IMatch3ButtonsMediator
    {
        bool RetryButtonState { get; set; }
    }
}
