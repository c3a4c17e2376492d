/*
 * Serializable configuration for restarting a story chapter. RestartChapterData names a chapter,
 * chain and target block and holds reset options and popups. Its IsBlockFitForRestart checks
 * whether a block and command index lie in one of its RestartBlockInfo ranges.
 * WindowWithParametersInfo describes a popup with a show time, string parameters and conditions.
 * RestartPopupShownInfo records whether a window was shown for a chain and chapter and stores that
 * in an IDataRepository.
 */
using System;
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Common.Scenarios.Global.Conditions.ConfigConditions;
using Match3Museum;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class RestartChapterData
    {

        [SerializeField]
        private int _chapterNumber;

        [SerializeField]
        private RestartBlockInfo[] _restartBlocksInfo;

        [SerializeField]
        private StoryChainType _chainType;

        [SerializeField]
        private string _targetBlockName;

        [SerializeField, Header("Reset")]
        private bool _fullReset;

        [SerializeField]
        private bool _interactivesFullReset;

        [SerializeField]
        private InteractiveObjectsNames[] _resetInteractives;

        [SerializeField, Header("Popups")]
        private WindowWithParametersInfo[] _popups;

        public string TargetBlockName => _targetBlockName;

        public StoryChainType ChainType => _chainType;

        public int ChapterNumber => _chapterNumber;

        public bool FullReset => _fullReset;

        public bool InteractivesFullReset => _interactivesFullReset;

        public InteractiveObjectsNames[] ResetInteractives => _resetInteractives;

        public WindowWithParametersInfo[] Popups => _popups;

        /// <summary>
        /// True when any entry has this exact name and the index lies within its bounds, both
        /// inclusive; e.g. a range of 2 to 5 matches 2 and 5 but not 6. An empty array gives false.
        /// </summary>
        public bool IsBlockFitForRestart(string blockName, int commandIndex)
        {
            return _restartBlocksInfo.Any(b => b.BlockName == blockName && commandIndex >= b.MinCommandIndex && commandIndex <= b.MaxCommandIndex);
        }
        
    }

    [Serializable]
    public class RestartBlockInfo
    {
        [SerializeField]
        private string _blockName;

        /// <summary>
        /// With both defaults left as they are, a block matches every command index from -1 up.
        /// </summary>
        [SerializeField]
        private int _minCommandIndex = -1;

        [SerializeField]
        private int _maxCommandIndex = Int32.MaxValue;

        public string BlockName => _blockName;

        public int MinCommandIndex => _minCommandIndex;

        public int MaxCommandIndex => _maxCommandIndex;
        
        
    }

    [Serializable]
    public class WindowWithParametersInfo
    {
        [SerializeField]
        private LogicAtomWindow _window;

        [SerializeField]
        private RestartStatus _showTime;

        [SerializeField]
        private WindowParameterInfo[] _stringParameters;

        [SerializeField]
        private ScenarioConditionDescription[] _conditions;

        public LogicAtomWindow Window => _window;

        public RestartStatus ShowTime => _showTime;

        public WindowParameterInfo[] StringParameters => _stringParameters;

        public ScenarioConditionDescription[] Conditions => _conditions;
    }
    
    [Serializable]
    public class RestartPopupShownInfo : ISerializableToRepository
    {

        [SerializeField]
        private LogicAtomWindow _windowType;
        /// <summary>
        /// Unlike the other fields, IsShown is writable from outside; neither constructor sets it,
        /// so it starts false.
        /// </summary>
        [SerializeField]
        public bool IsShown;
        [SerializeField]
        private StoryChainType _chain;
        [SerializeField]
        private int _chapter;

        public RestartPopupShownInfo()
        {
            
        }

        public RestartPopupShownInfo(LogicAtomWindow type, StoryChainType chain, int chapter)
        {
            _windowType = type;
            _chain = chain;
            _chapter = chapter;
        }

        public LogicAtomWindow Type => _windowType;

        public StoryChainType Chain => _chain;

        public int Chapter => _chapter;

        public void Serialize(IDataRepository rep)
        {
            // Enums are written as int and read back by cast under the same keys in DeSerialize,
            // so changing a key stops data saved under the old one from loading.
            rep.Put("type", (int)_windowType);
            rep.Put("is_shown", IsShown);
            rep.Put("chain", (int)_chain);
            rep.Put("chapter", _chapter);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // Each Get passes 0 or false as its second argument, and this method returns true in
            // every case.
            _windowType = (LogicAtomWindow)dic.Get("type", 0);
            IsShown = dic.Get("is_shown", false);
            _chain = (StoryChainType)dic.Get("chain", 0);
            _chapter = dic.Get("chapter", 0);
            return true;
        }

    }
    
}
