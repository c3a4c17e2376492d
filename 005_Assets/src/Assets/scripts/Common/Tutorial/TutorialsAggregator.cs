namespace Assets.scripts.Common.Tutorial
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Common;
    using Assets.scripts.Common.Scenarios.Tutorial;
    using UnityEngine;
    using Object = UnityEngine.Object;

    /// <summary>
    /// Manager of all tutorials.
    /// </summary>
    public class TutorialsAggregator : ITutorialsAggregator
    {
        /// <summary>
        /// The manager of pools.
        /// </summary>
        private readonly IPoolManager _poolManager;

        /// <summary>
        /// The manager of finished tutorials.
        /// </summary>
        private readonly IFinishedTutorialsManager _finishedTutorialsManager;
        
        /// <summary>
        /// The _tutorials.
        /// </summary>
        private readonly Dictionary<Tag, ITutorial> _tutorials = new Dictionary<Tag, ITutorial>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TutorialsAggregator"/> class.
        /// </summary>
        /// <param name="poolManager">The pool manager.</param>
        /// <param name="finishedTutorialsManager">The manager of finished tutorials.</param>
        public TutorialsAggregator(IPoolManager poolManager, IFinishedTutorialsManager finishedTutorialsManager)
        {
            this._poolManager = poolManager;
            this._finishedTutorialsManager = finishedTutorialsManager;
        }

        /// <summary>
        /// The tutorial step occurs when a new tutorial part has been reached.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ITutorial, IScenario, int" /> instance containing the event data: current tutorial, scenario and step.</param>
        public event EventHandler<EventArgsGeneric<ITutorial, Scenarios.Global.IScenario, int>> TutorialStep;

        /// <summary>
        /// Adds the tutorial by its description.
        /// </summary>
        /// <param name="tutorialDescription">The tutorial description.</param>
        public void AddTutorial(ITutorialDescription tutorialDescription)
        {
            // Tags must be unique; a duplicate registration is logged and ignored, so the first
            // description added for a tag stays in effect.
            if (this._tutorials.ContainsKey(tutorialDescription.Tag))
            {
                Debug.LogError("TutorialsAggregator already contains tutorial: " + (string)tutorialDescription.Tag);
                return;
            }
            
            // The tutorial instance comes from the pool manager, built from the description,
            // rather than being constructed directly.
            this._tutorials.Add(tutorialDescription.Tag, this._poolManager.Create<Tutorial>(tutorialDescription));
        }
        
        /// <summary>
        /// Removes the tutorial.
        /// </summary>
        /// <param name="tutorialId">The tutorial identifier.</param>
        public void RemoveTutorial(Tag tutorialId)
        {
            if (!this._tutorials.ContainsKey(tutorialId))
            {
                Debug.LogError("TutorialsAggregator does not contain tutorial: " + (string)tutorialId);
                return;
            }
            
            // Removing only drops the entry; any Step or Finished subscriptions made by
            // RunTutorial stay on the tutorial object.
            this._tutorials.Remove(tutorialId);
        }

        /// <summary>
        /// Resets the tutorial.
        /// </summary>
        /// <param name="tutorialId">The tutorial identifier.</param>
        public void ResetTutorial(Tag tutorialId)
        {
            if (!this._tutorials.ContainsKey(tutorialId))
            {
                Debug.LogError("TutorialsAggregator does not contain tutorial: " + (string)tutorialId);
                return;
            }

            var tutorial = this._tutorials[tutorialId];
            foreach (var scenario in tutorial.Description.Scenarios)
            {
                // Resetting clears the finished mark of every scenario in the tutorial, so the
                // next RunTutorial starts again at step 0.
                this._finishedTutorialsManager.ResetTutorial(scenario.Scenario.Id);
            }
        }

        /// <summary>
        /// Runs the tutorial.
        /// </summary>
        /// <param name="tutorialId">The tutorial identifier.</param>
        public void RunTutorial(Tag tutorialId)
        {
            if (!this._tutorials.ContainsKey(tutorialId))
            {
                Debug.LogError("TutorialsAggregator does not contain tutorial: " + (string)tutorialId);
                return;
            }

            var tutorial = this._tutorials[tutorialId];
            // Handlers are attached on each run and removed on finish or stop; running the same
            // tutorial twice without either in between subscribes twice and raises each step
            // twice.
            tutorial.Step += this.HandleTutorialStep;
            tutorial.Finished += this.HandleTutorialFinished;

            // The start step is the count of leading finished scenarios, stopping at the first
            // unfinished one. For example, with scenarios finished, unfinished, finished, the step
            // is 1. If all are finished, the step equals the scenario count.
            var step = tutorial.Description.Scenarios.TakeWhile(scenario => this._finishedTutorialsManager.IsFinished(scenario.Scenario.Id)).Count();
            tutorial.Start(step);
        }

        /// <summary>
        /// Stops the tutorial.
        /// </summary>
        /// <param name="tutorialId">The tutorial identifier.</param>
        public void StopTutorial(Tag tutorialId)
        {
            if (!this._tutorials.ContainsKey(tutorialId))
            {
                // Unlike the other operations, stopping an unknown tutorial returns silently
                // without logging.
                return;
            }

            var tutorial = this._tutorials[tutorialId];
            // Unsubscribe before Stop so that events raised while stopping are not forwarded as
            // steps.
            tutorial.Step -= this.HandleTutorialStep;
            tutorial.Finished -= this.HandleTutorialFinished;

            foreach (var scenario in tutorial.Description.Scenarios)
            {
                // Stopping marks every scenario finished, so a later RunTutorial starts past the
                // last scenario unless ResetTutorial is called first.
                this._finishedTutorialsManager.FinishTutorial(scenario.Scenario.Id);
            }

            tutorial.Stop();
        }
        
        /// <summary>
        /// Handles the tutorial finished.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void HandleTutorialFinished(object sender, EventArgs e)
        {
            ((ITutorial)sender).Finished -= this.HandleTutorialFinished;
            ((ITutorial)sender).Step -= this.HandleTutorialStep;
        }

        /// <summary>
        /// Handles the tutorial step.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgsGeneric{IScenario, Int32}"/> instance containing the event data.</param>
        private void HandleTutorialStep(object sender, EventArgsGeneric<Scenarios.Global.IScenario, int> e)
        {
            // Re-wraps the scenario and step with the sending tutorial, so listeners on the
            // aggregator know which tutorial advanced.
            this.OnTutorialStep(
                new EventArgsGeneric<ITutorial, Scenarios.Global.IScenario, int>((ITutorial)sender, e.SomeFirstObject, e.SomeSecondObject));
        }

        /// <summary>
        /// The tutorial step occurs when a new tutorial part has been reached.
        /// </summary>
        /// <param name="e">The <see cref="ITutorial, IScenario, int" /> instance containing the event data: current tutorial, scenario and step.</param>
        protected virtual void OnTutorialStep(EventArgsGeneric<ITutorial, Scenarios.Global.IScenario, int> e)
        {
            // Copy to a local before the null check, so a handler removed between the check and
            // the call does not cause a null invocation.
            EventHandler<EventArgsGeneric<ITutorial, Scenarios.Global.IScenario, int>> handler = this.TutorialStep;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
