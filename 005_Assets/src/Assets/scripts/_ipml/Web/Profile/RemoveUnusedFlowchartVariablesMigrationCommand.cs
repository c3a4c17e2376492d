/*
 * Strips a fixed set of flowchart variables from the save's "flow_blocks" data. Do and
 * IsMigrationNeeded both rebuild a FlowchartStateData from that entry. IsMigrationNeeded reports
 * whether any listed name is present, while Do removes those variables, serializes the whole
 * flowchart again and stores the result back under "flow_blocks" before raising Done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.Web.Profile
{
    public class RemoveUnusedFlowchartVariablesMigrationCommand : ISaveMigrationCommand
    {
        /// <summary>
        /// Names are matched exactly and case-sensitively through Contains on this array, so a
        /// variable whose name differs in any character stays in the save.
        /// </summary>
        private readonly string[] _variablesToRemove = new[] {
            "halloween_2018_start_event",
            "jurassic_hall_2018_start_event",
            "newyear_2019_start_event",
            "poseidon_2018_start_event",
            "valentine_2018_start_event",
            "museum_egypt_mural_restoration_start_event",
            "museum_egypt_cat_restoration_start_event",
            "museum_egypt_nefertiti_restoration_start_event",
            "museum_egypt_anubis_restoration_start_event",
            "museum_egypt_sarcophagus_restoration_start_event",
            "museum_egypt_sphinx_restoration_start_event",
            "museum_egypt_showcase_ankh_restoration_start_event",
            "museum_egypt_vessels_restoration_start_event",
            "museum_lobby_couch_restoration_start_event",
            "museum_egypt_ankh_restoration_start_event",
            "valentive_2018_ending",
            "poseidon_restoration_2018_ending",
            "jurassic_hall_2018_ending",
            "museum_egypt_mural_restoration_ending",
            "museum_egypt_cat_restoration_ending",
            "museum_egypt_nefertiti_restoration_ending",
            "museum_egypt_anubis_restoration_ending",
            "museum_egypt_sarcophagus_restoration_ending",
            "museum_egypt_sphinx_restoration_ending",
            "halloween_2018_ending",
            "museum_egypt_ankh_restoration_ending",
            "museum_egypt_vessels_restoration_ending",
            "museum_egypt_showcase_ankh_restoration_ending",
            "museum_lobby_couch_restoration_ending",
            "newyear_2019_ending",
            "valentine_2019_ending",
        };

        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            var flow = new FlowchartStateData();
            // An empty dictionary is passed to Parse as the default for a missing "flow_blocks"
            // entry, so there is always a dictionary to deserialize from.
            var flowSerData = ParseUtils.Parse("flow_blocks", save, new Dictionary<string, object>());

            flow.DeSerialize(flowSerData.ToRepository());
            flow.Variables.RemoveAll(v => _variablesToRemove.Contains(v.Name));
            // The entry is replaced by a fresh serialization of the whole flowchart, so block data
            // goes through a deserialize and serialize round trip even when no variable was
            // removed.
            flowSerData = DataRepositoryUtils.Serialize(flow).GetRawDictionary();

            save["flow_blocks"] = flowSerData;

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var flow = new FlowchartStateData();
            var flowSerData = ParseUtils.Parse("flow_blocks", save, new Dictionary<string, object>());

            flow.DeSerialize(flowSerData.ToRepository());
            // True as soon as one variable name is in the list; the flowchart is rebuilt the same
            // way as in Do, so both methods see the same variables.
            return flow.Variables.Any(v => _variablesToRemove.Contains(v.Name));
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if (handler != null) handler(this, e);
        }
    }
}
