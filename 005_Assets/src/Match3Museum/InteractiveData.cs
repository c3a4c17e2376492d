using System;
using System.Collections.Generic;

namespace Match3Museum
{
    /// <summary>
    /// Config entry for one interactive object; an improvement is bought by its index in
    /// Improvements.
    /// </summary>
    [Serializable]
    public class InteractiveData
    {
        public InteractiveObjectsNames nameInteractive;
        public MapNames MapName;
        public List<InteractiveImprovementData> Improvements = new List<InteractiveImprovementData>();
    }
}
