/*
 * Returns a GalleryM3ChestTypes value from each Spawn call.
 */
using Match3Museum;

namespace Assets.scripts.Common.Gallery.M3
{
    public interface IGalleryChestSpawner
    {
        GalleryM3ChestTypes Spawn();
    }
}
