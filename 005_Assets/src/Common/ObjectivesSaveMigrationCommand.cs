/*
 * Moves objective progress from the old top-level "objectives" list into per-chain
 * "finished_quests" and "current_quests" repositories under "objectives_data". Old objectives are
 * loaded into a dictionary keyed by ObjectiveType and paired with progress info from
 * IProgressConfig. Then, chain by chain in StoryChainType order, done objectives and every
 * configured quest earlier than the chain's first known one are merged into the finished list, and
 * objectives that are not done are added to the active list. Finally the old "objectives" key is
 * removed and Done is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelriNex;
using Match3Museum;

namespace Common
{
    public class ObjectivesSaveMigrationCommand : ISaveMigrationCommand
    {
        private readonly IProgressConfig _progressConfig;
        private readonly IQuavinorLogger _logger;

        public ObjectivesSaveMigrationCommand(IProgressConfig progressConfig, IQuavinorLogger logger)
        {
            _progressConfig = progressConfig;
            _logger = logger;
        }

        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            var repository = new DataRepository();
            repository.SetRawDictionary(save);

            var objectives = repository.GetNestedRepository("objectives_data");
            _logger.LogMessage("SaveMigrationSystem: Migration for objectives started.", LoggerLevel.Warning, LoggerChannel.Game);

            // get current data objects
            var finished = objectives.GetNestedRepository("finished_quests");
            var active = objectives.GetNestedRepository("current_quests");

            // Create collection of objective models from old save
            var objectivesCollection = repository.GetNestedRepositories("objectives");
            var oldObjectives = new Dictionary<string, ObjectiveModel>();
            foreach (var o in objectivesCollection)
            {
                var tempObjective = new ObjectiveModel();
                tempObjective.DeSerialize(o);
                // Add throws if two old entries share an ObjectiveType.
                oldObjectives.Add(tempObjective.ObjectiveType, tempObjective);
            }

            // get actual goal progress
            var goalProgressInfo = _progressConfig.GetAllQuests();
            // Select is deferred, so GetLevelProgressInfo is called again each time a chain's
            // query below is enumerated.
            var oldObjectivesInfo = oldObjectives.Select(p => _progressConfig.GetLevelProgressInfo(p.Key));

            // have to migrate each story chain separately
#pragma warning disable 0612
            foreach (var chain in Enum.GetValues(typeof(StoryChainType)))
            {
                var objectivesForChain = oldObjectivesInfo.Where(o => o.ChainType == (StoryChainType) chain)
                    .OrderBy(o => o.GlobalNumber);

                // Chains with no old objectives keep their existing finished and active entries
                // untouched.
                if (!objectivesForChain.Any())
                    continue;

                var newlyFinished = new List<string>();
                foreach (var o in objectivesForChain)
                {
                    if ((oldObjectives[o.ObjectiveType].ObjectiveStatus & ObjectiveStatus.Done) == ObjectiveStatus.Done)
                        newlyFinished.Add(o.ObjectiveType);
                }

                if (objectivesForChain.Any())
                {
                    // Example: old objectives in a chain at global numbers 5 (done) and 7 (not
                    // done), with configured quests numbered 1 to 9, give a finished list of quest
                    // 5 plus quests 1 to 4, while quest 7 goes to the active list.
                    var minKnownLevelNumber = objectivesForChain.Min(l => l.GlobalNumber);
                    newlyFinished.AddRange(
                        goalProgressInfo.Where(q => q.ChainType == (StoryChainType)chain && q.GlobalNumber < minKnownLevelNumber)
                        .Select(q => q.ObjectiveType)
                        );
                }


                var currentFinishedQuests = finished.Get(chain.ToString(), new List<string>());

                // Merges without duplicates and keeps quests already recorded as finished in their
                // existing order.
                foreach (var q in newlyFinished)
                    if (!currentFinishedQuests.Contains(q))
                        currentFinishedQuests.Add(q);

                finished.Remove(chain.ToString());
                finished.Put(chain.ToString(), currentFinishedQuests);

                //saving active quests
                var currentActiveQuests = active.GetNestedRepositories(chain.ToString());
                var newCurrentActiveQuests = new Dictionary<string, ObjectiveModel>();

                // Selects old objectives whose Done bit is clear; these are the ones carried into
                // the active list.
                var finishedObjective =
                    objectivesForChain.Where(o => (oldObjectives[o.ObjectiveType].ObjectiveStatus & ObjectiveStatus.Done) == 0);

                foreach (var q in currentActiveQuests)
                {
                    var m = new ObjectiveModel();
                    m.DeSerialize(q);
                    // Add throws if the existing active list holds the same ObjectiveType twice.
                    newCurrentActiveQuests.Add(m.ObjectiveType, m);
                }

                foreach (var o in finishedObjective)
                {
                    // An active quest already present in the current save wins over the old
                    // objective of the same type.
                    if (newCurrentActiveQuests.ContainsKey(o.ObjectiveType))
                        continue;
                    newCurrentActiveQuests.Add(o.ObjectiveType, oldObjectives[o.ObjectiveType]);
                }

                currentActiveQuests = newCurrentActiveQuests.Values.Select(v =>
                    {
                        var r = new DataRepository();
                        v.Serialize(r);
                        return r;
                    })
                    .ToList<IDataRepository>();

                active.Remove(chain.ToString());
                active.Put(chain.ToString(), currentActiveQuests);
            }
#pragma warning restore 0612
            objectives.Remove("finished_quests");
            objectives.Remove("current_quests");
            objectives.Put("finished_quests", finished);
            objectives.Put("current_quests", active);

            save["objectives_data"] = objectives.GetRawDictionary();
            // Dropping the old key removes the "objectives" list that IsMigrationNeeded checks
            // for.
            save.Remove("objectives");

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var repository = new DataRepository();
            repository.SetRawDictionary(save);

            var objectives = repository.GetNestedRepositories("objectives");
            return !objectives.IsNullOrEmpty();
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if (handler != null) handler(this, e);
        }
    }
}
