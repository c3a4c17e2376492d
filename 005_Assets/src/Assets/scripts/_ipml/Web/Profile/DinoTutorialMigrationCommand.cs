/*
 * Marks the third Jurassic hall tutorial as finished for saves that finished the second one but
 * not the third. IsMigrationNeeded makes that check. Do edits the save dictionary in place and
 * then raises Done with that same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.Web.Profile
{
    public class DinoTutorialMigrationCommand : ISaveMigrationCommand
    {
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            // Do does not repeat the tutorial2 check. It only needs the key to be present, so the
            // guard in IsMigrationNeeded is what keeps tutorial3 from being added twice.
            if (save.ContainsKey("tutorial_finished_scenarios"))
            {
                var tutorialFinishedScenarios = ParseUtils.ParseList<string>("tutorial_finished_scenarios", save, new List<string>());

                // An empty list is left unchanged, so a save with no finished tutorials gains
                // nothing. For example, ["a"] becomes ["a", "jurassic_hall_2018_tutorial3"].
                if (tutorialFinishedScenarios != null &&
                    tutorialFinishedScenarios.Any())
                {
                    tutorialFinishedScenarios.Add("jurassic_hall_2018_tutorial3");
                }

                // The list is written back as a string array even when nothing was added.
                save["tutorial_finished_scenarios"] = tutorialFinishedScenarios.ToArray();
            }

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var tutorialFinishedScenarios = ParseUtils.ParseList<string>("tutorial_finished_scenarios", save, new List<string>());

            return
                tutorialFinishedScenarios != null &&
                tutorialFinishedScenarios.Contains("jurassic_hall_2018_tutorial2") &&
                !tutorialFinishedScenarios.Contains("jurassic_hall_2018_tutorial3");
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            // Copying the delegate to a local first means a handler that unsubscribes between the
            // null check and the call cannot cause a null invocation.
            var handler = Done;
            if(handler != null)
                handler(this, e);
        }
    }
}
