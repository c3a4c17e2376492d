/*
 * Holds only a settable flag for whether user interaction is blocked.
 */
namespace Match3Museum
{
    public class UserInteractionBlocker : IUserInteractionBlocker
    {
        public bool IsBlocked { get; set; }
    }
}
