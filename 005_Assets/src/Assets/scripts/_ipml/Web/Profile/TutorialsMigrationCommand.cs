/*
 * Rebuilds the list of finished tutorial scenarios from the old scenario manager state, in which
 * each scenario kept its current step index. A listed scenario counts as finished once its index
 * reaches the threshold in the table. The gallery tutorial is split into two new scenarios by
 * index. The old state key is then removed, and Done is raised synchronously with the changed
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Assets.scripts._ipml.Web.Profile
{
    public class TutorialsMigrationCommand : ISaveMigrationCommand
    {
        public event System.EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        /// <summary>
        /// Maps each old scenario key to the step index at which it counts as finished. For
        /// example, "valentine_tutorial" at current_index 11 or more is finished, while at 10 it is
        /// not.
        /// </summary>
        private readonly Dictionary<string, int> _oldCelebrationsInfo = new Dictionary<string, int>
        {
            {"halloween_2018_tutorial", 7},
            {"valentine_tutorial", 11},
            {"jurassic_hall_2018_tutorial", 11},
            {"poseidon_restoration_tutorial", 2},
            {InteractiveObjectsNames.museum_egypt_mural + "_restoration_tutorial", 2},
            {InteractiveObjectsNames.museum_egypt_cat + "_restoration_tutorial", 2},
            {InteractiveObjectsNames.museum_egypt_nefertiti + "_restoration_tutorial", 2},
            {InteractiveObjectsNames.museum_egypt_anubis + "_restoration_tutorial", 2},
            {InteractiveObjectsNames.museum_egypt_sarcophagus + "_restoration_tutorial", 2},
            {InteractiveObjectsNames.museum_egypt_sphinx + "_restoration_tutorial", 2}
        };

        public void Do(Dictionary<string, object> save)
        {
            if (save.ContainsKey("scenarios_manager_state"))
            {
                var state = save["scenarios_manager_state"] as Dictionary<string, object>;
                if (state != null)
                {
                    var finishedScenarios = new List<string>();
                    foreach (var stateScenarios in state)
                    {
                        if (_oldCelebrationsInfo.ContainsKey(stateScenarios.Key))
                        {
                            // Passes 0 as the fallback index when the scenario entry gives none.
                            var currentStepIndex = ParseUtils.Parse("current_index", stateScenarios.Value as Dictionary<string, object>, 0);
                            if (currentStepIndex >= _oldCelebrationsInfo[stateScenarios.Key])
                            {
                                finishedScenarios.Add(stateScenarios.Key);
                            }
                        }
                    }

                    // For the gallery tutorial, an index from 9 to 18 adds only the first gallery
                    // scenario, and an index of 19 or more adds both.
                    foreach (var stateScenarios in state.Where(t => t.Key == "gallery_tutorial"))
                    {
                        var currentStepIndex = ParseUtils.Parse("current_index", stateScenarios.Value as Dictionary<string, object>, 0);
                        if (currentStepIndex >= 9) finishedScenarios.Add("first_gallery_scenario");
                        if (currentStepIndex >= 19) finishedScenarios.Add("second_gallery_scenario");
                    }

                    // Overwrites any existing tutorial_finished_scenarios value rather than
                    // merging with it.
                    save["tutorial_finished_scenarios"] = finishedScenarios.ToArray();
                }
            }

            // Removed even when the value was not a dictionary, so IsMigrationNeeded on this save
            // afterwards sees no state.
            save.Remove("scenarios_manager_state");

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var state = ParseUtils.Parse("scenarios_manager_state", save, new Dictionary<string, object>());
            // The migration is needed only when the old state parses to a non-empty dictionary.
            return state != null && state.Count > 0;
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if (handler != null) handler(this, e);
        }
    }
}
