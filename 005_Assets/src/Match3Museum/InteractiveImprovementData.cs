using System;
using Assets.External.Match3.scripts._api.Celebrations;

namespace Match3Museum
{
    /// <summary>
    /// Config entry for one improvement of an interactive object.
    /// </summary>
    [Serializable]
    public class InteractiveImprovementData
    {
        public CelebrationType CelebrationType;
    }
}
