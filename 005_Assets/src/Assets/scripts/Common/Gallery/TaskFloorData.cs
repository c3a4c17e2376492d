using System;
using System.Collections.Generic;
using Match3Museum;

namespace Assets.scripts.Common.Gallery
{
    /// <summary>
    /// The tasks of one gallery floor and the story chain they belong to.
    /// </summary>
    [Serializable]
    public class TaskFloorData
    {
        public int Floor;
        public StoryChainType ChainType;
        public List<DependentTaskData> Tasks = new List<DependentTaskData>();
    }
}
