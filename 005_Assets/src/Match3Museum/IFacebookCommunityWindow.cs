namespace Match3Museum
{
    /// <summary>
    /// View of the community invitation; the controller only keeps it.
    /// </summary>
    public interface IFacebookCommunityWindow
    {
    }
}
