namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    /// <summary>
    /// The model a scroll item shows; the scroll keeps a list of them and binds each to a view.
    /// </summary>
    public interface IScrollItemViewModel
    {
    }
}
