/*
 * Holds one shared flag for the retry button, on by default.
 */
namespace Match3Museum
{
    public class Match3ButtonsMediator : IMatch3ButtonsMediator
    {
        public bool RetryButtonState { get; set; } = true;
    }
}
