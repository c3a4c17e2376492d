/*
 * Serializable floor configuration: the room and M3 background prefab names, plus lists of floor
 * improvements and rooms.
 */
using Assets.scripts.Common.Gallery.Configs;
using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.Gallery
{
    [Serializable]
    public class FloorData
    {
        public string RoomPrefabName;
        public string M3BackgroundPrefabName;
        public List<FloorImprovementData> FloorImprovements;
        public List<RoomData> Rooms;

    }
}
