using System;

namespace Assets.scripts.Common.Gallery
{
    /// <summary>
    /// Config entry for one interactive object of a floor and whether it is on by default.
    /// </summary>
    [Serializable]
    public class FloorImprovementData
    {
        public string Name;
        public bool IsActiveDefault;
    }
}
