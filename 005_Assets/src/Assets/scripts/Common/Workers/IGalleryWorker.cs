/*
 * Declares a gallery worker that exposes a string Key.
 */
namespace Assets.scripts.Common.Workers
{
    public interface IGalleryWorker
    {
        string Key { get; }
    }
}
