/*
 * Converts per-entry interactive object data from the interactives key into the
 * interactives_optimized format. Each inner entry whose key names an InteractiveObjectsNames value
 * has its long field names renamed to short keys. Old iSBought flags become options, and options
 * are packed into ints. The entry is then deserialized into PlayerInteractiveObjectData and filled
 * with the controller's default options. The rebuilt data replaces interactives_optimized,
 * interactives is removed, and Done gets the save dictionary that was passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Match3Museum;

using UnityEngine;

namespace Common
{
    public class InteractivesMigrationCommand : ISaveMigrationCommand
    {
        /// <summary>
        /// This supplies the default options for each interactive, and those are applied after
        /// deserialization.
        /// </summary>
        private readonly IInteractiveObjectsController _controller;
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public InteractivesMigrationCommand(IInteractiveObjectsController controller)
        {
            _controller = controller;
        }

        public void Do(Dictionary<string, object> save)
        {
            var repository = new DataRepository();
            repository.SetRawDictionary(save);

            var allHumanInteractivesData = new Dictionary<string, Dictionary<InteractiveObjectsNames, PlayerInteractiveObjectData>>();

            // Each outer entry's value is cast to a dictionary keyed by interactive name. The
            // outer key is kept unchanged as the key in the new data.
            var optimizedOld = repository.GetNestedRepository("interactives").GetRawDictionary();
            foreach (var kv in optimizedOld)
            {
                var interactivesList = new Dictionary<InteractiveObjectsNames, PlayerInteractiveObjectData>();
                var humanInteractivesToMigrate = (kv.Value as Dictionary<string, object>);

                foreach (var interactives in humanInteractivesToMigrate)
                {
                    if (false == Enum.IsDefined(typeof(InteractiveObjectsNames), interactives.Key))
                        continue; // не пытаемся мигрировать неизвестные объекты

                    // IsDefined with a string matches a declared enum name exactly, so after that
                    // check this parse does not fail.
                    var interactiveName = (InteractiveObjectsNames)Enum.Parse(typeof(InteractiveObjectsNames), interactives.Key);
                    var objectData = new PlayerInteractiveObjectData();
                    var rep = new DataRepository();
                    var interactiveObjectsRepository = (interactives.Value as Dictionary<string, object>);

                    if (interactiveObjectsRepository.ContainsKey("name"))
                    {
                        // The stored name string is replaced by the enum's integer value.
                        interactiveObjectsRepository["n"] = (int)interactiveName;
                        interactiveObjectsRepository.Remove("name");
                    }
                        
                    if (interactiveObjectsRepository.ContainsKey("currentLevel"))
                    {
                        interactiveObjectsRepository["c"] = interactiveObjectsRepository["currentLevel"];
                        interactiveObjectsRepository.Remove("currentLevel");
                    }

                    if (interactiveObjectsRepository.ContainsKey("saved_level"))
                    {
                        interactiveObjectsRepository["s"] = interactiveObjectsRepository["saved_level"];
                        interactiveObjectsRepository.Remove("saved_level");
                    }
        
                    rep.SetRawDictionary(interactiveObjectsRepository);

                    // Existing options are kept when present. Only when none exist is the list
                    // built from iSBought, with each stored bool passed to
                    // InteractiveObjectOptionInfo together with true.
                    var options = rep.GetArray<InteractiveObjectOptionInfo>("options");
                    if (options.Count == 0)
                    {
                        var isBoughtMigration = rep.Get("iSBought", new List<bool>());

                        foreach (var item in isBoughtMigration)
                        {
                            options.Add(new InteractiveObjectOptionInfo(item, true));
                        }
                    }

                    if (rep.HasKey("isVisible"))
                    {
                        // The boolean isVisible becomes 1 or 0 under v. When isVisible is absent,
                        // no v key is written here.
                        rep.Put("v", rep.Get("isVisible", false) ? 1 : 0);
                        rep.Remove("isVisible");
                    }


                    rep.Remove("options");
                    // Each option packs into one int: the sum of the OptionState values for the
                    // flags that are set, or 0 when neither IsAvailable nor IsBought is set.
                    rep.Put("o", options.Select(o =>
                    {
                        var result = 0;
                        result += o.IsAvailable ? (int) OptionState.IsAvailable : 0;
                        result += o.IsBought ? (int) OptionState.IsBought : 0;
                        return result;
                    }).ToList());
                    
                    objectData.DeSerialize(rep);
                    // Defaults are applied after deserialization, so they work on the migrated
                    // option data.
                    objectData.InitDefaults(_controller.GetDefaultOptionsForInteractive(interactiveName));

                    interactivesList.Add(interactiveName, objectData);
                }

                allHumanInteractivesData[kv.Key] = (interactivesList);
            }

            {
                var newDataRepositoryOld = new DataRepository();
                foreach (var item in allHumanInteractivesData)
                {
                    // Only the collection of object data is stored per outer key. The enum keys
                    // are dropped, and each object keeps its name in its own data.
                    newDataRepositoryOld.Put(item.Key, item.Value.Values);
                }

                // The rebuilt data replaces any existing interactives_optimized, and removing
                // interactives then makes IsMigrationNeeded return false.
                repository.Remove("interactives_optimized");
                repository.Put("interactives_optimized", newDataRepositoryOld);

                repository.Remove("interactives");

                OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
            }
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var repository = new DataRepository();
            repository.SetRawDictionary(save);
            var interactives = repository.GetNestedRepository("interactives");

            // Migration runs only when interactives exists and holds at least one entry.
            return null != interactives && 
                   !interactives.GetRawDictionary().IsNullOrEmpty();
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if(handler != null)
                handler(this, e);
        }
    }
}
