/*
 * Caches Fungus flowchart blocks by name and parents every loaded or created block under a hidden
 * GameObject beside the flowchart. LoadBlock returns a cached block or instantiates a prefab from
 * Resources, and UnloadBlock destroys one. DeleteBlock and ReplaceBlockName only edit the cache.
 * Dispose destroys the parent object together with the blocks under it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fungus;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.scripts._ipml.Flowchart.Loader
{
    public class BaseBlocksLoader : IBlocksLoader, IDisposable
    {
        private readonly Fungus.Flowchart _flowchart;
        private readonly Transform _blocksParent;
        
        protected readonly List<string> _allBlockNames;
        protected Dictionary<string, Block> _loadedBlocks = new Dictionary<string, Block>();
        
        public BaseBlocksLoader(Fungus.Flowchart flowchart, List<string> allBlockNames)
        {
            _flowchart = flowchart;
            _allBlockNames = allBlockNames;
            _loadedBlocks.Clear();

            if (_blocksParent != null)
            {
                Object.DestroyImmediate(_blocksParent.gameObject);
            }
            // The parent is hidden from the hierarchy and parented to the flowchart's own parent,
            // so blocks sit next to the flowchart rather than inside it.
            var g = new GameObject("Flowchart Blocks Parent");
            g.hideFlags = HideFlags.HideInHierarchy;
            g.transform.SetParent(flowchart.transform.parent);
            
            _blocksParent = g.transform;
        }

        public void CreateNewBlock(Block block)
        {
            block.transform.SetParent(_blocksParent);
            // Dictionary.Add throws if a block with the same name is already cached.
            _loadedBlocks.Add(block.BlockName, block);
        }

        public void ReplaceBlockName(Block block, string newBlockName)
        {
            if (_loadedBlocks.ContainsValue(block))
            {
                var oldBlockName = _loadedBlocks.First(t => t.Value == block).Key;
                if (oldBlockName != newBlockName)
                {
                    _loadedBlocks.Remove(oldBlockName);
                    // The indexer overwrites any block already cached under the new name.
                    _loadedBlocks[newBlockName] = block;
                }
            }
        }

        public void DeleteBlock(string blockName)
        {
            // Only the cache entry is dropped; the block's GameObject stays in the scene.
            _loadedBlocks.Remove(blockName);
        }

        public Block LoadBlock(string blockName)
        {
            var isContainsKey = _loadedBlocks.ContainsKey(blockName);
            if (isContainsKey)
            {
                return _loadedBlocks[blockName];
            }
            // load from library 
            var blockPrefab = Resources.Load<Block>("RootFlow/Flowchart/" + blockName);

            if (blockPrefab == null)
            {
                Debug.LogError("Try to load null block! " + blockName);
                return null;
            }
            
            // create instance
            var block = Object.Instantiate(blockPrefab) as Block;

            block.transform.SetParent(_blocksParent);
            block.FlowChart = _flowchart;
            // add to _loadedBlocks dictionary
            _loadedBlocks.Add(block.BlockName, block);

            return block;
        }

        public void UnloadBlock(string blockName)
        {
            if (_loadedBlocks.ContainsKey(blockName) == false)
                return;
            
            // DestroyImmediate removes the object at once rather than at the end of the frame.
            Object.DestroyImmediate(_loadedBlocks[blockName].gameObject);
            _loadedBlocks.Remove(blockName);
        }

        public void Dispose()
        {
            if (_blocksParent != null)
            {
                Object.DestroyImmediate(_blocksParent.gameObject);
            }
        }

        /// <summary>
        /// Both properties return new lists, so callers can change them without touching the cache.
        /// </summary>
        public List<string> LoadedBlocksNames => _loadedBlocks.Keys.ToList();

        public List<Block> LoadedBlocks => _loadedBlocks.Values.ToList();

        public Block GetLoadedBlock(string blockName)
        {
            if (_loadedBlocks.ContainsKey(blockName) == false)
                return null;
            
            return _loadedBlocks[blockName];
        }
    }
}
