/*
 * Base for scenarios that stores an id, a single hashtag and a private copy of the consumable
 * hashtags. It raises Started, Finished and StepFinished through protected methods that subclasses
 * call while they run. Subclasses supply the scenario type and Start, and may override Reset and
 * HashtagPriority, which default to doing nothing and to 0.
 */
using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.Scenarios.Global
{
    public abstract class AbstractBaseScenario : IScenario
    {
        private List<ScenarioHashtag> _consumableScenarioHashtagList = new List<ScenarioHashtag>();

        protected AbstractBaseScenario(ScenarioId id, ScenarioHashtag scenarioHashtag = ScenarioHashtag.None,
                                       List<ScenarioHashtag> consumableScenarioHashtagList = null)
        {
            Id = id;
            ScenarioHashtag = scenarioHashtag;

            if (consumableScenarioHashtagList != null)
            {
                // AddRange copies the elements, so later edits to the caller's list do not change
                // this scenario's hashtags.
                _consumableScenarioHashtagList.AddRange(consumableScenarioHashtagList);
            }
        }

        public abstract ScenarioType ScenarioType { get; }
        public ScenarioId Id { get; private set; }
        public ScenarioHashtag ScenarioHashtag { get; private set; }
        protected List<ScenarioHashtag> ConsumableScenarioHashtagList
        {
            get { return _consumableScenarioHashtagList; }
        }

        /// <summary>
        /// A call without an argument begins at index 0.
        /// </summary>
        public abstract void Start(int index = 0);

        public virtual int HashtagPriority
        {
            get { return 0; }
        }

        public event EventHandler Started;
        public event EventHandler Finished;
        public event EventHandler<global::Common.EventArgsGeneric<int>> StepFinished;

        public virtual void Reset()
        {
        }

        public bool HasHashtag(ScenarioHashtag hashtag)
        {
            // Asking for None always gives false, even when the scenario's own hashtag is None.
            return ScenarioHashtag == hashtag && ScenarioHashtag != ScenarioHashtag.None;
        }

        public bool HasConsumableHashtag(ScenarioHashtag hashtag)
        {
            return _consumableScenarioHashtagList.Contains(hashtag);
        }

        protected virtual void OnStarted()
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            EventHandler handler = Started;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnFinished()
        {
            EventHandler handler = Finished;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnStepFinished(int step)
        {
            EventHandler<global::Common.EventArgsGeneric<int>> handler = StepFinished;
            if (handler != null)
            {
                // The finished step number travels inside the generic event args.
                handler(this, new global::Common.EventArgsGeneric<int>(step));
            }
        }
    }
}
