/*
 * Stores one floor's player level, its random level and a flag for whether random-level generation
 * is needed. It raises an event for each of the two levels, serializes to the repository and can
 * be reset.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryFloorLevelsPlayerData : ISerializableToRepository
    {
        event EventHandler<EventArgsGeneric<int>> PlayerLevelChanged;
        event EventHandler<EventArgsGeneric<int>> PlayerRandomLevelChanged;

        int Floor { get; set; }

        int PlayerLevel { get; set; }

        int PlayerRandomLevel { get; set; }

        bool IsPlayerRandomLevelGenerationNeeded { get; set; }

        void Reset();
    }
}
