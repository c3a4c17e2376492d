/*
 * Holds one flowchart block's name, id, chapter, story chain and command list, and writes them to
 * or reads them from a data repository under short keys. Serialize nests the commands in a
 * repository under "cm", and DeSerialize reads that layout back in.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common;
using System.Linq;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class FlowchartBlockInfo : ISerializableToRepository
    {
        [SerializeField]
        private int _chapterNumber;
        [SerializeField]
        private int _blockId;
        [SerializeField]
        private Match3Museum.StoryChainType _chainType;
        [SerializeField]
        private string _blockName;
        [SerializeField]
        private List<FlowchartCommandInfo> _commands;

        /// <summary>
        /// The parameterless constructor leaves every field at its default, including a null
        /// command list, until DeSerialize fills them.
        /// </summary>
        public FlowchartBlockInfo()
        {
        }

        public FlowchartBlockInfo(string blockName, int blockId, int chapter, Match3Museum.StoryChainType chain, IEnumerable<FlowchartCommandInfo> commands)
        {
            _blockName = blockName;
            _blockId = blockId;
            _chapterNumber = chapter;
            _chainType = chain;
            _commands = commands.ToList();
        }

        public int ChapterNumber => _chapterNumber;

        public int BlockId => _blockId;

        public Match3Museum.StoryChainType ChainType => _chainType;

        public string BlockName => _blockName;

        public int CommandsCount => _commands.Count;

        /// <summary>
        /// The filter is lazy, so it reflects the list as it stands when the result is enumerated.
        /// </summary>
        public IEnumerable<FlowchartCommandInfo> GetCommandsOfType(FlowchartCommandInfoType type) => _commands.Where(c => c.CommandType == type);
        public FlowchartCommandInfo GetCommandAt(int index) => _commands[index];

        public void Serialize(Match3Museum.IDataRepository dic)
        {
            dic.Put("id", _blockId);
            dic.Put("n", _blockName);
            dic.Put("c", (int)_chainType);
            dic.Put("p", _chapterNumber);
            // "n" stores the full count, including NonValid commands. Each kept command goes under
            // its original index as a string key, so skipped ones leave gaps. For example, with
            // three commands where index 1 is NonValid, the keys are "n"=3, "0" and "2".
            var cRepo = new Match3Museum.DataRepository();
            {
                cRepo.Put("n", _commands.Count);
                for (var i = 0; i < _commands.Count; i++)
                {
                    var command = _commands[i];
                    if (command.CommandType == FlowchartCommandInfoType.NonValid) continue;
                    var c = new Match3Museum.DataRepository();
                    command.Serialize(c);
                    cRepo.Put(i.ToString(), c);
                }
            }
            dic.Put("cm", cRepo);
        }
        

        public bool DeSerialize(Match3Museum.IDataRepository dic)
        {
            _blockId = dic.Get("id", 0);
            _blockName = dic.Get("n", string.Empty);
            // A missing "c" falls back to the Random chain type.
            _chainType = (Match3Museum.StoryChainType) dic.Get("c", (int) Match3Museum.StoryChainType.Random);
            _chapterNumber = dic.Get("p", 0);
            var cRepo = dic.GetNestedRepository("cm");
            _commands = new List<FlowchartCommandInfo>();
            var n = cRepo.Get("n", 0);
            // Loops over the stored count, not the keys present, so a gap still adds a default
            // FlowchartCommandInfo. In the example, three commands come back, and index 1 is left
            // unfilled. This keeps indices aligned for GetCommandAt.
            for (var i = 0; i < n; i++)
            {
                var c = new FlowchartCommandInfo();
                if(cRepo.HasKey(i.ToString()))
                    c.DeSerialize(cRepo.GetNestedRepository(i.ToString()));
                _commands.Add(c);
            }
            // Returns true on every path.
            return true;
        }
    }
}
