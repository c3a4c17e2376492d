using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.Gallery
{
    /// <summary>
    /// A gallery task and the tasks that must be finished before it is given.
    /// </summary>
    [Serializable]
    public class DependentTaskData
    {
        public string Id;
        public List<string> Dependencies = new List<string>();
    }
}
