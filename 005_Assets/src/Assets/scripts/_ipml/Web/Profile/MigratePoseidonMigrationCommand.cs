/*
 * Moves the Poseidon restoration data in a save onto the museum_lobby_thinker_restoration keys. It
 * covers flat values, two flowchart blocks, one flowchart variable and one finished-tutorial
 * entry. IsMigrationNeeded only checks the flowchart variable. Do works through a repository
 * wrapped around the dictionary, re-serializes the flowchart state into flow_blocks, and raises
 * Done with the repository's raw dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.Web.Profile
{
    public class MigratePoseidonMigrationCommand : ISaveMigrationCommand
    {
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;
        
        public void Do(Dictionary<string, object> saveDictionary)
        {
            var saveData = DataRepositoryUtils.ToRepository(saveDictionary);

            //olds
            var restorationCurrentProgress = saveData.Get("poseidon_restoration_current_progress", 0);
            
            // Missing old keys fall back to these defaults, so every new key is written whether or
            // not its old key existed. For example, with no poseidon_restoration_2018_end_time,
            // the new end_time becomes an empty string.
            var restorationStartTime = saveData.Get("poseidon_restoration_2018_start_time", string.Empty);
            var restorationAlreadyStopped = saveData.Get("poseidon_restoration_2018_already_stopped", false);
            var restorationAlreadyStarted = saveData.Get("poseidon_restoration_2018_already_started", false);
            var restorationEndTime = saveData.Get("poseidon_restoration_2018_end_time", string.Empty);

            var restorationCelebrationRestartCounter = saveData.Get("poseidon_restoration_celebration_restart_counter", 0);
            var restorationStoredParams =
                saveData.GetNestedRepository("poseidon_restoration_2018_stored_params");

            //news
            saveData.Remove("museum_lobby_thinker_restoration_current_progress");
            // All old values are read above before any key is touched. Each new key is removed and
            // then put, so any value already stored under it is replaced. The old key is removed
            // afterwards.
            saveData.Put("museum_lobby_thinker_restoration_current_progress", restorationCurrentProgress);
            saveData.Remove("poseidon_restoration_current_progress");

            saveData.Remove("museum_lobby_thinker_restoration_start_time");
            saveData.Put("museum_lobby_thinker_restoration_start_time", restorationStartTime);
            saveData.Remove("poseidon_restoration_2018_start_time");

            saveData.Remove("museum_lobby_thinker_restoration_already_stopped");
            saveData.Put("museum_lobby_thinker_restoration_already_stopped", restorationAlreadyStopped);
            saveData.Remove("poseidon_restoration_2018_already_stopped");

            saveData.Remove("museum_lobby_thinker_restoration_already_started");
            saveData.Put("museum_lobby_thinker_restoration_already_started", restorationAlreadyStarted);
            saveData.Remove("poseidon_restoration_2018_already_started");

            saveData.Remove("museum_lobby_thinker_restoration_end_time");
            saveData.Put("museum_lobby_thinker_restoration_end_time", restorationEndTime);
            saveData.Remove("poseidon_restoration_2018_end_time");

            saveData.Remove("museum_lobby_thinker_restoration_celebration_restart_counter");
            saveData.Put("museum_lobby_thinker_restoration_celebration_restart_counter", restorationCelebrationRestartCounter);
            saveData.Remove("poseidon_restoration_celebration_restart_counter");

            saveData.Remove("museum_lobby_thinker_restoration_stored_params");
            saveData.Put("museum_lobby_thinker_restoration_stored_params", restorationStoredParams);
            saveData.Remove("poseidon_restoration_2018_stored_params");

            // The flow_blocks data is deserialized so that blocks and variables can be renamed by
            // name, and then serialized back.
            var stateData = new FlowchartStateData();
            var flowBlocksData = saveData.GetNestedRepository("flow_blocks");
            stateData.DeSerialize(flowBlocksData);

            //blocks
            MigrateFlowchartBlock(stateData, "PoseidonRecovering_End", "museum_lobby_thinker_restoration_end");
            MigrateFlowchartBlock(stateData, "poseidon_restorationTutorial_Intro", "museum_lobby_thinker_restorationTutorial_Intro");

            //vars
            MigrateFlowchartVariable(stateData, "poseidon_2018_levels_completed", "museum_lobby_thinker_restoration_levels_completed");

            // The rebuilt flowchart data replaces the old flow_blocks entry entirely.
            flowBlocksData = DataRepositoryUtils.Serialize(stateData);
            saveData.Remove("flow_blocks");
            saveData.Put("flow_blocks", flowBlocksData);

            // A missing tutorial list is treated as empty, and that empty list is still written
            // back. The new entry goes at the end. For example, ["x",
            // "poseidon_restoration_tutorial", "y"] becomes ["x", "y",
            // "museum_lobby_thinker_restoration_tutorial"].
            var migrationTutorials = saveData.Get("tutorial_finished_scenarios", new List<string>());

            if (migrationTutorials.Remove("poseidon_restoration_tutorial"))
            {
                migrationTutorials.Add("museum_lobby_thinker_restoration_tutorial");
            }

            saveData.Remove("tutorial_finished_scenarios");
            saveData.Put("tutorial_finished_scenarios", migrationTutorials);

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(saveData.GetRawDictionary()));
        }



        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var stateData = new FlowchartStateData();
            // A save without flow_blocks deserializes to a state with no variables, so the check
            // returns false.
            var flowBlocksData = ParseUtils.Parse("flow_blocks", save,
                new Dictionary<string, object>());
            stateData.DeSerialize(DataRepositoryUtils.ToRepository(flowBlocksData));

            // Only the old levels variable decides the result. Do renames that variable, so after
            // Do runs this returns false even if other old flat keys remain.
            var isMigrationNeeded = stateData.Variables.Any(_ => _.Name == "poseidon_2018_levels_completed");
            return isMigrationNeeded;
        }
        
        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if(handler != null)
                handler(this, e);
        }

        private void MigrateFlowchartVariable(FlowchartStateData state, string from, string to)
        {
            // Only the first variable with a matching name is renamed.
            var variable = state.Variables.FirstOrDefault(v => v.Name == from);

            if (null != variable)
            {
                variable.Name = to;
            }
        }

        private void MigrateFlowchartBlock(FlowchartStateData state, string from, string to)
        {
            // As with variables, only the first block with a matching name is renamed.
            var block = state.Blocks.FirstOrDefault(b => b.Name == from);

            if (null != block)
            {
                block.Name = to;
            }
        }
    }
}
