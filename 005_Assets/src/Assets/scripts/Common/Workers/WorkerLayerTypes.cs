/*
 * Lists the layers a gallery worker can be placed on; Unknown is 0 and is the default.
 */
namespace Assets.scripts.Common.Workers
{
    public enum WorkerLayerTypes
    {
        Unknown,
        GalleryInteractivesAnimations
    }
}
