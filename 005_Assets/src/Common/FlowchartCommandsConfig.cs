/*
 * Keeps flowchart block descriptions in a dictionary keyed by block name and persists them as one
 * JSON string inside the asset. FillBlocks replaces the contents and rewrites the JSON. OnEnable
 * rebuilds the dictionary from that JSON when the asset loads. Lookups then query the dictionary
 * by chain or by name.
 */
using System.Collections.Generic;
using System.Linq;
using Match3Museum;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;

namespace Common
{
    public class FlowchartCommandsConfig : ScriptableObject, IFlowchartCommandsConfig
    {
        /// <summary>
        /// Unity does not serialize this dictionary; it is rebuilt from _serializedJson.
        /// </summary>
        private readonly Dictionary<string, FlowchartBlockInfo> _dictionary = new Dictionary<string, FlowchartBlockInfo>();
        
        [SerializeField]
        [HideInInspector]
        private string _serializedJson;

        private void OnEnable()
        {
            Deserialize();
        }

        public void FillBlocks(IEnumerable<FlowchartBlockInfo> blocks)
        {
            _dictionary.Clear();
            foreach (var blockInfo in blocks)
            {
                // A repeated block name throws here before Serialize runs, so the stored JSON
                // keeps its previous contents.
                _dictionary.Add(blockInfo.BlockName, blockInfo);
            }

            Serialize();
        }

        private void Serialize()
        {
            IDataRepository repository = new DataRepository();

            var list = new List<IDataRepository>();
            foreach (var pair in _dictionary)
            {
                IDataRepository repo = new DataRepository();
                pair.Value.Serialize(repo);
                list.Add(repo);
            }
            
            // Each block becomes its own nested repository, and all of them are stored as one list
            // under the Config key that Deserialize reads back.
            repository.Put("Config", (IEnumerable<IDataRepository>) list);
            
            _serializedJson = Json.Serialize(repository.GetRawDictionary());
        }

        private void Deserialize()
        {
            var dic = (Dictionary<string, object>) Json.Deserialize(_serializedJson);

            IDataRepository repository = new DataRepository();
            repository.SetRawDictionary(dic);
            
            List<IDataRepository> repoList = repository.GetNestedRepositories("Config");
            foreach (var repo in repoList)
            {
                var blockInfo = new FlowchartBlockInfo();
                blockInfo.DeSerialize(repo);
                // Adds without clearing, so entries already in the dictionary stay and a repeated
                // name throws.
                _dictionary.Add(blockInfo.BlockName, blockInfo);
            }
        }

        public FlowchartBlockInfo[] GetBlocksByChain(StoryChainType chain)
        {
            // Returns an empty array when no block belongs to the chain.
            return _dictionary.Where(p => p.Value.ChainType == chain).Select(p => p.Value).ToArray();
        }

        public FlowchartBlockInfo GetBlockByName(string blockName)
        {
            if (_dictionary.ContainsKey(blockName) == false)
                return null;

            return _dictionary[blockName];
        }
    }
}
