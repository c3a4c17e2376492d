/*
 * Fungus command that restores a saved game. On entry it loads the saved location map, or the
 * configured default when no location is saved, then waits for the start event. When the event
 * fires, it points the first Call command of its own block at the saved executing block. It sets
 * the start index to the nearest earlier loadable command, then continues the flowchart and
 * activates the save manager. Only the default map name is serialized.
 */
namespace Fungus
{
    using System;
    using System.Collections.Generic;
    using Common;
    using UnityEngine;
    using Match3;
    using Match3Museum;

    [CommandInfo("Custom", "Initialization game from save", "Initialization game from save")]
    [AddComponentMenu("")]
    public class Initialization : Command
    {
        [Tooltip("Default name map for load")]
        [SerializeField]
        protected MapNames defaultMapName = MapNames.general_museum;

        [Tooltip("Default name pers")]
        [SerializeField]
        protected string namePers = "grace";

        [Tooltip("Default pers point")]
        [SerializeField]
        protected string namePoint = string.Empty;

        private IStartGame _start;
        private IPlayerProgress _playerData;

        /// <summary>
        /// The player progress interface is kept in a field because OnStart reads the saved block
        /// name and command index from it later.
        /// </summary>
        public override void OnEnter()
        {
            _playerData = GetFlowchart().GetInterface<IPlayerProgress>();

            var locationMap = GetFlowchart().GetInterface<ILocationMap>();
            // MapNames.none means no location is saved, so the inspector default is loaded
            // instead.
            var mapName = _playerData.CurrentLocation != MapNames.none ? _playerData.CurrentLocation : defaultMapName;
            Debug.Log("MAP NAME = " + mapName);
            locationMap.LoadMap(mapName);

			_start = GetFlowchart().GetInterface<IStartGame>();
			// Subscribing after the map load means OnStart runs only once the start event is
			// raised.
			_start.StartEvent += OnStart;
        }
        
        private void OnStart(object sender, EventArgs e)
        {
	        // Unsubscribing first makes the restore run once per OnEnter.
	        _start.StartEvent -= OnStart;
	        var blocks = GetFlowchart().GetAllBlocks();
	        for (int i = 0; i < blocks.Count; i++)
	        {
		        var block = blocks[i];
		        if (block == ParentBlock) continue;
		        // Blocks are matched by name, and the command's own block is skipped, so a Call
		        // never targets its parent.
		        if (block.BlockName == _playerData.CurrentExecutingBlocks.BlockName)
		        {
			        for (int j = 0; j < ParentBlock.CommandList.Count; j++)
			        {
				        var command = ParentBlock.CommandList[j];
				        if (command is Call)
				        {
					        var call = (Call) command;
					        call.TargetBlock = block;
					        if (block.NonSkippable)
						        call.startIndex = 0;
					        else
					        {
						        // This walks back from the saved index to the nearest command that
						        // allows loading. For example, with index 5 where only command 3
						        // allows loading, commands 5 and 4 fail and command 3 breaks the
						        // loop, giving startIndex 3. Command 0 is never checked, so if
						        // nothing in 1 to 5 allows loading the result is 0.
						        var index = call.startIndex = _playerData.CurrentExecutingBlocks.IndexCurrentCommand;
						        for (int k = 0; k < index; k++)
						        {
							        if (block.CommandList[index - k].CanLoadFromThisCommand)
								        break;
							        call.startIndex--;
						        }
					        }
					        // Only the first Call in the parent block is retargeted.
					        break;
				        }
			        }
		        }
	        }

	        // Continue runs before the save manager is activated, so the restored Call starts
	        // executing first.
	        Continue();

	        var saveManager = GetFlowchart().GetInterface<ISaveManager>();
	        saveManager.Activate();
        }

        public override Color GetButtonColor()
        {
            return new Color32(100, 253, 200, 255);
        }

        public override void Initialize() {}


        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("className", typeof(Initialization).ToString());
            dic.Add("mapName", (int)defaultMapName);
            return dic;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            // When "mapName" is absent, 0 is passed as the fallback value, so the map cast from 0
            // is used.
            defaultMapName = (MapNames)Common.ParseUtils.Parse<int>("mapName", dic, 0);
        }
    }
}
