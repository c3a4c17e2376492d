/*
 * Returns the levels data configured for one gallery floor.
 */
namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryLevelsConfig
    {
        GalleryFloorLevelsData GetFloorLevelsData(int floor);
    }
}
