namespace Match3Museum
{
    /// <summary>
    /// View of the invite-friends window; the controller only keeps it.
    /// </summary>
    public interface IInviteFriendsWindow
    {
    }
}
