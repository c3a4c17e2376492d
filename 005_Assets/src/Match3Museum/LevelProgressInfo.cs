using System;
using System.Collections.Generic;
using Fungus;

namespace Match3Museum
{
    /// <summary>
    /// Config of one level (quest) of a story chain: its objective id, its place in the chain
    /// (GlobalNumber, counted from 1), the experience it adds to the chapter's progress, its
    /// stages and its short description.
    /// </summary>
    [Serializable]
    public class LevelProgressInfo
    {
        public string ObjectiveType { get; set; }

        public StoryChainType ChainType { get; set; }

        public int GlobalNumber { get; set; }

        public int Experience { get; set; }

        public List<ObjectiveStage> Stages { get; set; } = new List<ObjectiveStage>();

        public string ShortDescriptionKey { get; set; }

        public string ShortDescription { get; set; }
    }
}
