/*
 * Describes the gallery layout: the floor count, the floor numbers, floor and room data, and
 * per-floor interactives. It also exposes a list of interactive names, with a method that takes
 * one more name.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Configs;

namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryConfig
    {
        int FloorsCount { get; }
        FloorData GetFloorData(int floor);
        List<string> GetInteractiveNames();
        void AddInteractiveName(string improvementName);
        List<FloorData> GetAllFloors();
        int[] GetFloors();
        List<FloorImprovementData> GetInteractivesByFloor(int floor);
        RoomData GetRoomData(int floor, int room);
    }
}
