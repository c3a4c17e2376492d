namespace Match3Museum
{
    /// <summary>
    /// The game's pages on the social networks.
    /// </summary>
    public interface ISocialManager
    {
        void OpenCommunityPage();
    }
}
