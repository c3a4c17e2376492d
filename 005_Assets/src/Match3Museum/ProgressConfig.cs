/*
 * The first query flattens the serialized chapters into one cached list of chapter-and-level-info
 * pairs, and every query filters that list. The cache is built once, so edits to _chapters after
 * the first query are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fungus;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The chapters of each story chain in order; a level's GlobalNumber counts the chain's levels
    /// from 1 across its chapters.
    /// </summary>
    public class ProgressConfig : ScriptableObject, IProgressConfig
    {
        [SerializeField] private List<ChapterData> _chapters = new List<ChapterData>();

        private List<KeyValuePair<int, LevelProgressInfo>> _levels;

        public LevelProgressInfo GetLevelProgressInfo(string objectiveType)
        {
            // Gives the first level with a matching objective type, or the default when none
            // matches.
            return GetLevels().Select(l => l.Value).FirstOrDefault(l => l.ObjectiveType == objectiveType);
        }

        public LevelProgressInfo[] GetLevelsInfoByChapter(StoryChainType chainType, int chapter)
        {
            // Both the chapter number and the chain must match; an unknown pair gives an empty
            // array.
            return GetLevels().Where(l => l.Key == chapter && l.Value.ChainType == chainType).Select(l => l.Value).ToArray();
        }

        public LevelProgressInfo[] GetAllQuests()
        {
            return GetLevels().Select(l => l.Value).ToArray();
        }

        private List<KeyValuePair<int, LevelProgressInfo>> GetLevels()
        {
            if (_levels == null)
            {
                _levels = new List<KeyValuePair<int, LevelProgressInfo>>();
                foreach (var chapter in _chapters)
                {
                    foreach (var level in chapter.Levels)
                    {
                        // GlobalNumber counts the entries of the same chain already added, so
                        // numbering runs on across chapters in list order. Example: a chain with a
                        // chapter of 3 levels and then a chapter of 2 gives 1, 2, 3, then 4, 5;
                        // levels of another chain placed between them do not shift this count.
                        _levels.Add(new KeyValuePair<int, LevelProgressInfo>(chapter.Chapter, new LevelProgressInfo
                        {
                            ObjectiveType = level.ObjectiveType,
                            ChainType = chapter.ChainType,
                            GlobalNumber = _levels.Count(l => l.Value.ChainType == chapter.ChainType) + 1,
                            Experience = level.Experience,
                            Stages = level.Stages,
                            ShortDescriptionKey = level.ShortDescriptionKey
                        }));
                    }
                }
            }
            return _levels;
        }

        [Serializable]
        public class ChapterData
        {
            public StoryChainType ChainType;
            public int Chapter;
            public List<LevelData> Levels = new List<LevelData>();
        }

        [Serializable]
        public class LevelData
        {
            public string ObjectiveType;
            public int Experience;
            public string ShortDescriptionKey;
            public List<ObjectiveStage> Stages = new List<ObjectiveStage>();
        }
    }
}
