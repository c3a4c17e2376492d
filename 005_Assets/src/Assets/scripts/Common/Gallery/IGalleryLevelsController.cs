/*
 * Enables or disables level handling, steps the level up or down, and returns per-floor player
 * data.
 */
namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryLevelsController
    {
        void Enable();
        void Disable();
        void IncLevel();
        void DecLevel();
        IGalleryFloorLevelsPlayerData GetDataByFloor(int floor);
    }
}
