/*
 * Configures chest descriptions and three weighted spawn-chance lists, one each for first passes,
 * later passes and tutorials. It also holds an objective completion range, the last tutorial
 * level, and a lookup that steps a chest type down to a less valuable one.
 */
using System.Collections.Generic;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.M3
{
    public interface IGalleryM3MechanicsConfig
    {
        List<GalleryM3ChestDescription> ChestDescriptions { get; }
        List<GalleryM3ChestWeight> FirstPassSpawnChances { get; }
        List<GalleryM3ChestWeight> NextPassSpawnChances { get; }
        List<GalleryM3ChestWeight> TutorialSpawnChances { get; }

        GalleryM3ChestTypes GetLessValuableChest(GalleryM3ChestTypes t);
        Vector2 ObjectivesCompletionRangeWhenSpawnChest { get; }
        int LastTutorialLevel { get; }
    }
}
