/*
 * Collects background overrides in a set and picks the one to show, where the highest priority
 * wins and ties are broken at random.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.M3Backgrounds
{
    public class M3BackgroundsHolder : IM3BackgroundsHolder
    {
        /// <summary>
        /// A set, so adding the same background twice keeps one entry and removing an absent one
        /// changes nothing.
        /// </summary>
        private readonly HashSet<M3Background> _backgrounds = new HashSet<M3Background>();

        public void AddBackgroundOverride(M3Background background)
        {
            _backgrounds.Add(background);
        }

        public void RemoveBackgroundOverride(M3Background background)
        {
            _backgrounds.Remove(background);
        }

        public M3Background GetBackground()
        {
            M3Background background = _backgrounds.OrderByDescending(b => b.Priority).FirstOrDefault();

            // E.g. priorities 2, 7 and 7: both 7 entries are collected, and each is returned with
            // equal chance.
            List<M3Background> sameMax = _backgrounds.Where(x => x.Priority == background.Priority).ToList();
            var rand = new Random();

            return sameMax[rand.Next(sameMax.Count)];
        }
    }
}
