/*
 * Picks a chest type at random, with each type's chance proportional to its configured weight.
 * GalleryM3ChestWeight pairs a serialized chest type with an integer weight, and
 * RandomGalleryChestSpawner walks a list of these on every Spawn call. A null list, or weights
 * that total zero or less, yields Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.M3
{
    [Serializable]
    public class GalleryM3ChestWeight
    {
        [SerializeField] private Match3Museum.GalleryM3ChestTypes _chestType;
        [SerializeField] private int _weight;

        public Match3Museum.GalleryM3ChestTypes ChestType
        {
            get { return _chestType; }
        }

        public int Weight
        {
            get { return _weight; }
        }
    }

    public class RandomGalleryChestSpawner : IGalleryChestSpawner
    {
        private List<GalleryM3ChestWeight> _chances;

        private System.Random _random = new System.Random();

        public RandomGalleryChestSpawner(List<GalleryM3ChestWeight> chances)
        {
            _chances = chances;
        }

        public Match3Museum.GalleryM3ChestTypes Spawn()
        {
            if (_chances == null)
            {
                return Match3Museum.GalleryM3ChestTypes.Unknown;
            }

            float sum = _chances.Sum(c => c.Weight);

            if (sum <= 0)
            {
                return Match3Museum.GalleryM3ChestTypes.Unknown;
            }

            float rnd = (float) (_random.NextDouble() * sum);

            // Each weight is subtracted from a draw in [0, sum). With weights 3 and 1, a draw of
            // 2.5 stops at the first entry and a draw of 3.5 stops at the second. The last entry
            // is returned whenever the loop reaches it.
            for (int i = 0; i < _chances.Count; i++)
            {
                rnd -= _chances[i].Weight;

                if (i == _chances.Count - 1 || rnd <= 0 && _chances[i].Weight > 0)
                {
                    return _chances[i].ChestType;
                }
            }

            return Match3Museum.GalleryM3ChestTypes.Unknown;
        }
    }
}
