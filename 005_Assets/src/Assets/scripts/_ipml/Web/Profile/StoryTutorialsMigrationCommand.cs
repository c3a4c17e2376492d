/*
 * Converts old step-based tutorial progress in a save dictionary into finished scenario names. It
 * then deletes the step-based keys and raises Done synchronously with the same dictionary.
 */
using System.Collections.Generic;
using Common;

namespace Assets.scripts._ipml.Web.Profile
{
    public class StoryTutorialsMigrationCommand : ISaveMigrationCommand
    {
        public event System.EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            var finishedScenarios = ParseUtils.ParseList("tutorial_finished_scenarios", save, new List<string>());
            var finishedSteps = ParseUtils.ParseList("tutorial_finished_steps", save, new List<int>());
            // Having the ClickDone step of the objectives tutorial recorded is treated as having
            // finished the whole story objectives scenario.
            if (finishedSteps.Contains((int)ObjectivesTutorialScenario.TutorialSteps.ClickDone))
            {
                finishedScenarios.Add("story_objectives_tutorial_scenario");
            }

            // Replaces the stored value with an array built from the existing names plus any added
            // one.
            save["tutorial_finished_scenarios"] = finishedScenarios.ToArray();
            save.Remove("tutorial_finished_steps");
            save.Remove("is_active_tutorial");

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var finishedSteps = ParseUtils.ParseList("tutorial_finished_steps", save, new List<int>());
            // The migration is needed only when at least one old step index is recorded.
            return finishedSteps != null && finishedSteps.Count > 0;
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if (handler != null) handler(this, e);
        }
    }
}
