/*
 * Runs a tutorial as an ordered sequence of scenarios taken from its description, handing one
 * scenario at a time to a shared scenarios queue and moving on when that scenario raises Finished.
 * Start sets the position and queues the scenario found there. Each finish unhooks the handlers,
 * increments the index and queues the next scenario; running past the last entry raises Finished.
 * Step forwards the current scenario's step number together with that scenario. Stop removes the
 * current scenario from the queue and rewinds the index.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;
using Common;
using JetBrains.Annotations;

namespace Assets.scripts.Common.Tutorial
{
    public class Tutorial : ITutorial
    {
        private readonly IScenariosQueue _scenariosQueue;
        private int _scenarioIndex;
        private IExtendedScenario _currentExecutableScenario;
        
        public event EventHandler<global::Common.EventArgsGeneric<IScenario, int>> Step;
        public event EventHandler Finished;

        public Tutorial(IScenariosQueue scenariosQueue, ITutorialDescription description)
        {
            _scenariosQueue = scenariosQueue;
            Description = description;
        }

        public ITutorialDescription Description { get; private set; }

        /// <summary>
        /// The index is not range-checked, so an index at or past the scenario count raises
        /// Finished at once without queueing anything.
        /// </summary>
        public void Start(int index = 0)
        {
            _scenarioIndex = index;
            TryToExecuteNextScenario();
        }

        private void TryToExecuteNextScenario()
        {
            if (_scenarioIndex >= Description.Scenarios.Count)
            {
                OnFinished();
                return;
            }
            var nextScenario = Description.Scenarios[_scenarioIndex];
            // Handlers are attached before the scenario is queued, so events raised once it is in
            // the queue reach this tutorial.
            nextScenario.Scenario.Finished += HandleScenarioFinished;
            nextScenario.Scenario.StepFinished += HandleScenarioStep;
            _currentExecutableScenario = nextScenario;
            _scenariosQueue.AddScenario(nextScenario);
        }

        private void HandleScenarioStep(object sender, global::Common.EventArgsGeneric<int> e)
        {
            OnStep(new EventArgsGeneric<IScenario, int>(_currentExecutableScenario.Scenario, e.SomeObject));
        }

        private void HandleScenarioFinished(object sender, EventArgs e)
        {
            // The sender is cast to IScenario, so the handlers are removed from the object that
            // actually raised the event.
            var scenario = (IScenario) sender;
            scenario.Finished -= HandleScenarioFinished;
            scenario.StepFinished -= HandleScenarioStep;
            _currentExecutableScenario = null;
            _scenarioIndex++;
            TryToExecuteNextScenario();
        }

        public void Stop()
        {
            // Before Start, and after the last scenario has finished, the field is null and Stop
            // has nothing to remove.
            if (_currentExecutableScenario == null)
                return;

            _scenariosQueue.RemoveScenario(_currentExecutableScenario);
            _currentExecutableScenario.Scenario.Finished -= HandleScenarioFinished;
            _currentExecutableScenario.Scenario.StepFinished -= HandleScenarioStep;
            // With the index back at zero, a later Start() using the default argument begins again
            // from the first scenario.
            _scenarioIndex = 0;
        }

        [UsedImplicitly]
        protected virtual void OnFinished()
        {
            var handler = Finished;
            handler?.Invoke(this, EventArgs.Empty);
        }
        
        protected virtual void OnStep(EventArgsGeneric<IScenario, int> e)
        {
            var handler = Step;
            handler?.Invoke(this, e);
        }
    }
}
