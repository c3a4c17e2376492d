/*
 * Migrates celebration data in a raw save dictionary from per-event keys into shared collections:
 * complex timers, overridden params, launch counters and celebration guids. IsMigrationNeeded
 * scans every celebration known to the manager for leftover stored params or start/stop times. Do
 * wraps the save in a DataRepository, rewrites each affected celebration's timer, params, state
 * and launch records, writes the collections back and raises Done with the resulting raw
 * dictionary. The same EventId-to-key mapping is applied in both methods, so they agree on which
 * keys belong to which celebration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using Match3;
using Match3Museum;
using UnityEngine;

namespace Common
{
    public class CelebrationStatesMigrationCommand : ISaveMigrationCommand
    {
        /// <summary>
        /// Maps a celebration's EventId to the prefix its old save keys were written under, e.g.
        /// "halloween" reads "halloween_2018_stored_params"; ids not listed are used unchanged.
        /// </summary>
        private Dictionary<string, string> _nameOverrides = new Dictionary<string, string>
        {
            { "halloween", "halloween_2018" },
            { "valentine_day", "valentine_2018" },
            { "jurassic_hall", "jurassic_hall_2018" },
            { "poseidon_restoration", "poseidon_restoration_2018" },
            { "valentine2019", "valentine_2019" }
        };

        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly ICelebrationTagManager _tagManager;
        private readonly IPoolManager _poolManager;

        public CelebrationStatesMigrationCommand(IImprovedCelebrationsManager celebrationsManager, ICelebrationTagManager tagManager, IPoolManager poolManager)
        {
            _celebrationsManager = celebrationsManager;
            _tagManager = tagManager;
            _poolManager = poolManager;
        }

        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            IDataRepository data = new DataRepository();
            data.SetRawDictionary(save);

            List<CelebrationLaunchesCounter> launches = data.GetArray<CelebrationLaunchesCounter>("launches_counters");
            List<CelebrationGuid> guids = data.GetArray<CelebrationGuid>("celebration_guids");
            List<ComplexTimer> timers = data.GetArray<ComplexTimer>("complex_timers");

            // Existing overrides are kept and edited in place; a fresh repository is used only
            // when the save has none.
            IDataRepository overridenParams = null;
            if (data.HasKey("overriden_params"))
            {
                overridenParams = data.GetNestedRepository("overriden_params");
            } else
            {
                overridenParams = new DataRepository();
            }

            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                string eventId = celebration.EventId;
                // The state key is built before the override is applied, so it always uses the
                // original EventId ("halloween_celebration_state"), unlike the other keys.
                string display = eventId + "_celebration_state";
                if (_nameOverrides.ContainsKey(eventId))
                {
                    eventId = _nameOverrides[eventId];
                }
                string storedParams = eventId + "_stored_params";
                string startTime = eventId + "_start_time";
                string stopTime = eventId + "_stop_time";

                // DateTime.MinValue marks an absent time and is turned into null when the timer is
                // restored.
                DateTime startDate = data.GetLocal(startTime, DateTime.MinValue);
                DateTime stopDate = data.GetLocal(stopTime, DateTime.MinValue);

                // Old time keys are dropped up front, even for celebrations that turn out to have
                // nothing to migrate.
                data.Remove(startTime);
                data.Remove(stopTime);

                if (data.GetNestedRepository(storedParams).Keys.Any() || startDate != DateTime.MinValue || stopDate != DateTime.MinValue)
                {
                    bool alreadyStarted = data.Get(eventId + "_already_started", false);
                    bool alreadyStopped = data.Get(eventId + "_already_stopped", false);

                    // A stopped event with no stored stop time gets one derived from its start,
                    // e.g. start 10:00 and event_duration 3600 gives 11:00.
                    if (alreadyStopped && stopDate == DateTime.MinValue) {
                        stopDate = startDate.AddSeconds(data.GetNestedRepository(storedParams).Get("event_duration", 0));
                    }

                    Debug.LogError(celebration.CelebrationTypeInfo.FullName + " - " + startDate + " - " + stopDate + " - " + alreadyStarted + " - " + alreadyStopped);
                    // Adds a pooled timer for this celebration's tag only if none exists, so the
                    // lookup below always finds one.
                    if (timers.All(t => t.Tag != _tagManager.GetTag(celebration.CelebrationTypeInfo, TagNames.Timer)))
                    {
                        timers.Add(_poolManager.Create<ComplexTimer>(_tagManager.GetTag(celebration.CelebrationTypeInfo, TagNames.Timer)));
                    }
                    var timer = timers.FirstOrDefault(t => t.Tag == _tagManager.GetTag(celebration.CelebrationTypeInfo, TagNames.Timer));
                    timer.Restore(startDate == DateTime.MinValue ? (DateTime?)null : startDate,
                        stopDate == DateTime.MinValue ? (DateTime?)null : stopDate);

                    // Any previous override is cleared; the stored params are carried over only
                    // for a celebration that started and has not stopped.
                    overridenParams.Remove(_tagManager.GetTag(celebration.CelebrationTypeInfo, TagNames.Params));
                    if (alreadyStarted && ! alreadyStopped)
                    {
                        overridenParams.Put(_tagManager.GetTag(celebration.CelebrationTypeInfo, TagNames.Params), data.GetNestedRepository(storedParams));
                    }
                    // Replacing the stored params with an empty repository, together with removing
                    // the time keys above, clears the inputs IsMigrationNeeded checks for this
                    // celebration.
                    data.Remove(storedParams);
                    data.Put(storedParams, new DataRepository());

                    // The state repository is removed and put back so only its current_state
                    // changes: Prepare for a running celebration, otherwise Inactive.
                    IDataRepository currentStateRepo = data.GetNestedRepository(display);
                    data.Remove(display);
                    currentStateRepo.Remove("current_state");
                    if (alreadyStarted && !alreadyStopped)
                    {
                        currentStateRepo.Put("current_state", CelebrationStates.Prepare.ToString());
                    } else
                    {
                        currentStateRepo.Put("current_state", CelebrationStates.Inactive.ToString());
                    }
                    data.Put(display, currentStateRepo);

                    // Only celebrations that have ever run get launch records; the counter is
                    // keyed by the mapped id, not the original EventId.
                    if (alreadyStarted || alreadyStopped)
                    {
                        Tag tag = new Tag(eventId);

                        var counter = launches.FirstOrDefault(c => c.Tag.Value == eventId);
                        if (counter == null)
                        {
                            counter = new CelebrationLaunchesCounter
                            {
                                Tag = tag
                            };
                            launches.Add(counter);
                        }

                        // A counter with no launches gets one new guid, recorded both in the guid
                        // list and the counter, so every run celebration ends up with at least one
                        // launch.
                        if (counter.GetCount() == 0)
                        {
                            var guid = new CelebrationGuid
                            {
                                Tag = tag,
                                Guid = Guid.NewGuid().ToString()
                            };
                            guids.Add(guid);
                            counter.Add(guid.Guid);
                        }
                    }
                }
            }

            // Each collection is removed and put back so the save holds the edited lists and
            // repositories.
            data.Remove("overriden_params");
            data.Put("overriden_params", overridenParams);
            data.Remove("complex_timers");
            data.Put("complex_timers", timers);
            data.Remove("launches_counters");
            data.Put("launches_counters", launches);
            data.Remove("celebration_guids");
            data.Put("celebration_guids", guids);
            OnDone(new EventArgsGeneric<Dictionary<string, object>>(data.GetRawDictionary()));
        }

        /// <summary>
        /// Returns true at the first celebration that still has stored params or a non-MinValue
        /// start or stop time; false when none do.
        /// </summary>
        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            IDataRepository data = new DataRepository();
            data.SetRawDictionary(save);

            foreach (IImprovedCelebration celebration in _celebrationsManager.Celebrations)
            {
                string eventId = celebration.EventId;
                if (_nameOverrides.ContainsKey(eventId))
                {
                    eventId = _nameOverrides[eventId];
                }
                string storedParams = eventId + "_stored_params";
                if (data.GetNestedRepository(storedParams).Keys.Any())
                {
                    return true;
                }

                DateTime startDate = data.GetLocal(eventId + "_start_time", DateTime.MinValue);
                DateTime stopDate = data.GetLocal(eventId + "_stop_time", DateTime.MinValue);
                if (startDate != DateTime.MinValue || stopDate != DateTime.MinValue)
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            // Copying the delegate first means a handler unsubscribing between the check and the
            // call cannot cause a null invocation.
            EventHandler<EventArgsGeneric<Dictionary<string, object>>> handler = Done;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
