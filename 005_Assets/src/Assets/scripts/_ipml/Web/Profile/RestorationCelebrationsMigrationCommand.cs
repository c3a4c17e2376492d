/*
 * Rewrites saved flowchart progress so that any block stopped at one of the listed restoration
 * intro blocks moves to the flowchart's default initialization block for the matching story chain,
 * starting again at its first command. IsMigrationNeeded and Do decode the "flow_blocks" entry the
 * same way, so the check reports true exactly when Do would rename at least one block. Do writes
 * the re-serialized blocks back into the save dictionary it was given and hands that same
 * dictionary to Done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Fungus;
using Match3Museum;

namespace Assets.scripts._ipml.Web.Profile
{
	public class RestorationCelebrationsMigrationCommand : ISaveMigrationCommand
	{
		/// <summary>
		/// Maps each restoration celebration story chain to an intro block name that can appear in
		/// saved progress. Lookups go by value, so each name must stay unique, or only the first
		/// matching entry would be used.
		/// </summary>
		private readonly Dictionary<StoryChainType, string> _blocksToClear = new Dictionary<StoryChainType, string>
		{
				{StoryChainType.CelebrationSpecial_museum_egypt_mural_restoration, "museum_egypt_mural_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_egypt_cat_restoration, "museum_egypt_cat_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_egypt_nefertiti_restoration, "museum_egypt_nefertiti_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_egypt_anubis_restoration, "museum_egypt_anubis_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_egypt_sarcophagus_restoration, "museum_egypt_sarcophagus_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_egypt_sphinx_restoration, "museum_egypt_sphinx_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_egypt_showcase_ankh_restoration, "museum_egypt_ankh_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_egypt_vessels_restoration, "museum_egypt_vessels_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_lobby_couch_restoration, "museum_lobby_atlant_restoration_intro"},
				{StoryChainType.CelebrationSpecial_museum_lobby_thinker_restoration, "PoseidonRecovering_Intro"}
		};

		private readonly IFlowchart _flowchart;

		public RestorationCelebrationsMigrationCommand(IFlowchart flowchart)
		{
			_flowchart = flowchart;
		}

		public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

		public void Do(Dictionary<string, object> save)
		{
			var blocks = new FlowchartStateData();

			var d = ParseUtils.Parse("flow_blocks", save, new Dictionary<string, object>());

			blocks.DeSerialize(DataRepositoryUtils.ToRepository(d));

			foreach (var blockInfo in blocks.Blocks)
			{
				if (!_blocksToClear.Any(b => b.Value.Equals(blockInfo.Name)))
				{
					continue;
				}

				// The Any check above guarantees a match, so First cannot throw. For example, a
				// block named museum_egypt_cat_restoration_intro resolves to
				// CelebrationSpecial_museum_egypt_cat_restoration, and that chain's default
				// initialization block name replaces it.
				var restoration_block = _blocksToClear.First(b => b.Value.Equals(blockInfo.Name));
				var blockName = _flowchart.GetDefaultInitializationBlockName(restoration_block.Key);

				blockInfo.Name = blockName;
				// Resetting the index makes the replacement block run from its first command,
				// instead of resuming at a position recorded for the old block.
				blockInfo.CommandIndex = 0;
			}

			var dicAll = DataRepositoryUtils.Serialize(blocks).GetRawDictionary();
			save["flow_blocks"] = dicAll;

			OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
		}

		public bool IsMigrationNeeded(Dictionary<string, object> save)
		{
			var blocks = new FlowchartStateData();

			var d = ParseUtils.Parse("flow_blocks", save, new Dictionary<string, object>());

			blocks.DeSerialize(DataRepositoryUtils.ToRepository(d));

			return blocks.Blocks.Any(b => _blocksToClear.Any(c => c.Value.Equals(b.Name)));
		}

		protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
		{
			var handler = Done;
			if (handler != null) handler(this, e);
		}
	}
}
