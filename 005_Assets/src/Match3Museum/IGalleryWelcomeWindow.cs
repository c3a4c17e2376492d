namespace Match3Museum
{
    /// <summary>
    /// View of the gallery welcome popup; the controller only keeps it.
    /// </summary>
    public interface IGalleryWelcomeWindow
    {
    }
}
