/*
 * Asset holding level ranges with background ids, looked up by level through GetBackgroundId.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common.M3Backgrounds
{
    public class StoryM3BackgroundImpactConfig : ScriptableObject, IStoryM3BackgroundImpactConfig
    {
        [SerializeField]
        private List<StoryM3BackgroundImpactConfigUnit> _units = new List<StoryM3BackgroundImpactConfigUnit>();

        public string GetBackgroundId(int level)
        {
            // Ranges are inclusive at both ends, and overlaps go to the earlier entry, e.g. units
            // 1-10 and 5-20 give the first for level 7.
            return _units.FirstOrDefault(u => u.MaxLevel >= level && u.MinLevel <= level).BackgroundId;
        }
    }
}
