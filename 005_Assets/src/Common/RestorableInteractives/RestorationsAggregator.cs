/*
 * Tracks interactive restorations by tag, wrapping each with an active flag and two parameter
 * dictionaries that decide its counter target, and advances counters after match-3 meta-game wins.
 * Config loads and repository loads push their dictionaries into every wrapper registered at that
 * moment, so a restoration added afterwards gets no target from that event. On each win, each
 * active restoration whose celebration carries a story-chain tag, and whose chain passes the
 * filter aggregator, gets one counter increase. Counter changes from registered restorations are
 * re-raised as CounterChanged with the celebration type info and current progress.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.RestorableInteractives;
using Assets.scripts.Common.States;
using Match3;
using Match3Museum;
using UnityEngine;
using CelebrationsManager = Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Common.RestorableInteractives
{
    public class RestorationsAggregator : IRestorationsAggregator
    {
        /// <summary>
        /// Pairs a restoration with its activation flag and the two parameter sources used to
        /// compute its counter target.
        /// </summary>
        private class ActiveRestoration
        {
            /// <summary>
            /// Starts empty rather than null, so UpdateCounter can read it before any config has
            /// arrived.
            /// </summary>
            private Dictionary<string, object> _celebrationParamsFromConfig = new Dictionary<string, object>();
            private Dictionary<string, object> _celebrationParamsForPlayer = new Dictionary<string, object>();

            public ActiveRestoration(InteractiveRestoration restoration)
            {
                Restoration = restoration;
            }

            public InteractiveRestoration Restoration { get; private set; }
            public bool Active { get; private set; }

            public void Activate()
            {
                Active = true;
            }

            public void Deactivate()
            {
                Active = false;
            }

            public void SetConfigParams(Dictionary<string, object> prms)
            {
                _celebrationParamsFromConfig = prms;
                UpdateCounter();
            }

            public void SetPlayerParams(Dictionary<string, object> prms)
            {
                _celebrationParamsForPlayer = prms;
                UpdateCounter();
            }

            private void UpdateCounter()
            {
                // Player params win only when non-null and non-empty. For example, player params
                // {} with config {levels_count: 5} give a target of 5, while player {levels_count:
                // 3} gives 3 whatever the config holds.
                var targetSource = _celebrationParamsForPlayer != null && _celebrationParamsForPlayer.Count > 0
                    ? _celebrationParamsForPlayer
                    : _celebrationParamsFromConfig;

                // Zero is passed as the fallback for when the chosen source lacks "levels_count".
                var target = ParseUtils.Parse("levels_count", targetSource, 0);
                
                // Runs on every SetConfigParams or SetPlayerParams call, so the target is
                // recomputed from both sources whichever arrives last.
                Restoration.Counter.SetTarget(target);
            }

            public void Unsubscribe()
            {
                Restoration.Unsubscribe();
            }
        }

        private readonly List<ActiveRestoration> _restorations = new List<ActiveRestoration>();
        public event System.EventHandler<EventArgsGeneric<CelebrationsManager.CelebrationTypeInfo, int>> CounterChanged;

        private readonly ICelebrationsConfig _celebrationsConfig;
        private readonly IChainsFilterAggregator _chainsFilterAggregator;
        private readonly ICelebrationsActiveChainsHolder _celebrationsActiveChainsHolder;
        private readonly ICelebrationTagManager _celebrationTagManager;

        public RestorationsAggregator(
            IMatch3LevelManager levelManager,
            IGameInitializator gameInitializator,
            ICelebrationsConfig celebrationsConfig,
            IChainsFilterAggregator chainsFilterAggregator,
            ICelebrationsActiveChainsHolder celebrationsActiveChainsHolder,
            ICelebrationTagManager celebrationTagManager)
        {
            _celebrationsConfig = celebrationsConfig;
            _chainsFilterAggregator = chainsFilterAggregator;
            _celebrationsActiveChainsHolder = celebrationsActiveChainsHolder;
            _celebrationTagManager = celebrationTagManager;

            levelManager.AfterMetaGameWon += HandleM3Won;
            gameInitializator.UpdateGameStateFromRepository += HandleLoad;
            celebrationsConfig.Loaded += HandleConfigLoaded;
        }

        private void HandleConfigLoaded(object sender, System.EventArgs e)
        {
            foreach (var restoration in _restorations)
            {
                // Config entries are matched by EventId equal to the tag value. A restoration with
                // no entry keeps its previous config params and target.
                var config = _celebrationsConfig.Items.FirstOrDefault(i => i.EventId == restoration.Restoration.Tag.Value);
                if (config == null)
                {
                    continue;
                }

                restoration.SetConfigParams(config.Params);
            }
        }

        private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
        {
            foreach (var restoration in _restorations)
            {
                // Each restoration's stored params sit in a nested repository named after its tag.
                // For example, tag value "x" reads "x_stored_params".
                var res = e.SomeObject.GetNestedRepository(restoration.Restoration.Tag.Value + "_stored_params").GetRawDictionary();
                restoration.SetPlayerParams(res);
            }
        }

        private void HandleM3Won(object sender, EventArgsGeneric<GameResultType> e)
        {
            foreach (var restoration in _restorations)
            {
                // Several restorations can be active at once, and each qualifying one is increased
                // on the same win.
                if (restoration.Active && 
                    _celebrationTagManager.HasTag(restoration.Restoration.CelebrationTypeInfo, TagNames.StoryChain))
                {
                    var chainTag = _celebrationTagManager.GetTag(restoration.Restoration.CelebrationTypeInfo, TagNames.StoryChain);
                    var storyChain = _celebrationsActiveChainsHolder.GetChain(chainTag);
                    // Only chains accepted by the filter aggregator advance the counter. An active
                    // restoration whose chain is filtered out gets no progress for this win.
                    if (_chainsFilterAggregator.IsFit(storyChain))
                    {
                        restoration.Restoration.Counter.Increase();
                    }
                }
            }
        }

        public void AddInteractiveRestoration(InteractiveRestoration restoration)
        {
            // Duplicates are detected by the restoration object, not by tag. Two distinct objects
            // sharing a tag can both be stored, and tag lookups then return the earlier one.
            if (_restorations.Any(r => r.Restoration == restoration))
            {
                Debug.LogError($"Interactive {restoration.InteractiveType} is already exist in restorable storage");
                return;
            }

            var newActiveRestoration = new ActiveRestoration(restoration);
            // Subscribing here forwards this restoration's counter changes through CounterChanged.
            newActiveRestoration.Restoration.CounterChanged += CounterOnChanged;
            _restorations.Add(newActiveRestoration);
        }

        private void CounterOnChanged(object sender, EventArgsGeneric<int> e)
        {
            // Uses the sender as the restoration that raised the change, so its celebration info
            // and current progress are reported.
            var restoration = sender as InteractiveRestoration;
            OnCounterChanged(restoration.CelebrationTypeInfo, restoration.Counter.CurrentProgress);
        }

        public void RemoveInteractiveRestoration(Tag tag)
        {
            // Each wrapper with the tag is unsubscribed before removal, so removed restorations
            // stop forwarding counter changes.
            foreach (var restorationForUnsubscribe in _restorations.Where(r => r.Restoration.Tag == tag))
            {
                restorationForUnsubscribe.Unsubscribe();
                restorationForUnsubscribe.Restoration.CounterChanged -= CounterOnChanged;
            }

            _restorations.RemoveAll(r => r.Restoration.Tag == tag);
        }

        public void ActivateInteractiveRestoration(Tag tag)
        {
            // Only the first wrapper with the tag is activated, and a missing tag is logged rather
            // than thrown.
            var restoration = _restorations.FirstOrDefault(r => r.Restoration.Tag == tag);
            if (restoration == null)
            {
                Debug.LogError($"Interactive {tag} is not exist in restorable storage");
                return;
            }

            // Other restorations are not deactivated here. GetCurrentRestoration returns the first
            // active one in insertion order.
            restoration.Activate();
        }

        public void DeactivateInteractiveRestoration(Tag tag)
        {
            var restoration = _restorations.FirstOrDefault(r => r.Restoration.Tag == tag);
            if (restoration == null)
            {
                Debug.LogError($"Interactive {tag} is not exist in restorable storage");
                return;
            }

            restoration.Deactivate();
        }

        public InteractiveRestoration GetCurrentRestoration()
        {
            var activeRestoration = _restorations.FirstOrDefault(r => r.Active);
            return activeRestoration != null ? activeRestoration.Restoration : null;
        }

        public InteractiveRestoration GetRestorationByTag(Tag tag)
        {
            var restoration = _restorations.FirstOrDefault(r => r.Restoration.Tag == tag);
            return restoration == null ? null : restoration.Restoration;
        }

        public InteractiveRestoration GetRestorationByInteractive(InteractiveObjectsNames interactive)
        {
            // Lookup by interactive type returns the first match in insertion order, or null when
            // none is registered.
            var restoration = _restorations.FirstOrDefault(r => r.Restoration.InteractiveType == interactive);
            return restoration != null ? restoration.Restoration : null;
        }

        public InteractiveRestoration[] GetAllRestorations()
        {
            return _restorations.Select(r => r.Restoration).ToArray();
        }

        public bool IsAnyRestorationInProgress
        {
            // True while at least one registered restoration is flagged active.
            get { return _restorations.Any(r => r.Active); }
        }

        public bool IsRestorationActive(Tag tag)
        {
            var restoration = _restorations.FirstOrDefault(r => r.Restoration.Tag == tag);
            return restoration != null && restoration.Active;
        }

        private void OnCounterChanged(
            CelebrationsManager.CelebrationTypeInfo celebrationTypeInfo, 
            int counter)
        {
            CounterChanged?.Invoke(this, 
                new EventArgsGeneric<CelebrationsManager.CelebrationTypeInfo, int>(celebrationTypeInfo, counter));
        }
    }
}
