using Match3Museum;

namespace Assets.scripts.Common.Gallery
{
    /// <summary>
    /// A level chain of the gallery, held by the level info holder while the gallery is on.
    /// </summary>
    public interface IGalleryLevelChainAdapter : ILevelChainAdapter
    {
    }
}
