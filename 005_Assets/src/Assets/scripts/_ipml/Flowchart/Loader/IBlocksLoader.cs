/*
 * A disposable loader for Fungus flowchart Blocks by name. It loads and unloads blocks; creates,
 * deletes and renames them; and lists both the loaded blocks and their names.
 */
using Fungus;
using System;
using System.Collections.Generic;

namespace Assets.scripts._ipml.Flowchart.Loader {
	public interface IBlocksLoader : IDisposable {
		List<string> LoadedBlocksNames { get; }
		List<Block> LoadedBlocks { get; }

		Block GetLoadedBlock(string blockName);

		void CreateNewBlock(Block block);
		void DeleteBlock(string blockName);
		Block LoadBlock(string blockName);
		void UnloadBlock(string blockName);
		void ReplaceBlockName(Block block, string newBlockName);
	}
}
