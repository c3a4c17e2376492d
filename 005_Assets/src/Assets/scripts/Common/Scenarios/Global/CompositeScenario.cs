/*
 * Runs a list of scenario commands one after another, starting each only after the previous one
 * raises Finished. Start calls Reset to clear the stopped flag, sets the index and begins the
 * chain. TryToExecuteNextCommand subscribes a one-shot handler, executes the command, and on
 * completion advances the index and calls itself again. Running off either end of the list calls
 * Stop, which marks the scenario stopped, sets the index back to -1 and raises OnFinished.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace Assets.scripts.Common.Scenarios.Global
{
    public class CompositeScenario : AbstractBaseScenario
    {
        private readonly List<IScenarioCommand> _commands;
        private bool _stopped;
        /// <summary>
        /// -1 means not running; any out-of-range index makes the next attempt stop the scenario.
        /// </summary>
        private int _currentExecutionIndex = -1;

        public CompositeScenario(ScenarioId id, List<IScenarioCommand> commands, ScenarioHashtag scenarioHashtag = ScenarioHashtag.None, List<ScenarioHashtag> consumableScenarioHashtagList = null) : base(id, scenarioHashtag, consumableScenarioHashtagList)
        {
            _commands = commands;
        }

        public override ScenarioType ScenarioType
        {
            get
            {
                return ScenarioType.Unknown;
            }
        }

        public override void Start(int index = 0)
        {
            OnStarted();
            Reset();
            _currentExecutionIndex = index;
            TryToExecuteNextCommand();
        }

        public override void Reset()
        {
            base.Reset();
            _stopped = false;
        }

        private void TryToExecuteNextCommand()
        {
            // With three commands started at 0, indices 0, 1 and 2 run and index 3 triggers Stop;
            // a negative start index stops at once.
            if (_currentExecutionIndex < 0 || _currentExecutionIndex >= _commands.Count)
            {
                Stop();
                return;
            }
            if (_stopped)
            {
                return;
            }
            IScenarioCommand currentCommand = _commands[_currentExecutionIndex];
            // Declared before assignment so the lambda can unsubscribe itself, which keeps each
            // handler one-shot.
            EventHandler commandFinishedHandler = null;
            commandFinishedHandler = (sender, args) =>
            {
                currentCommand.Finished -= commandFinishedHandler;
                if (_stopped)
                {
                    return;
                }
                OnStepFinished(_currentExecutionIndex);
                _currentExecutionIndex++;
                TryToExecuteNextCommand();
            };
            currentCommand.Finished += commandFinishedHandler;
            currentCommand.Execute();
        }

        private void Stop()
        {
            _stopped = true;
            _currentExecutionIndex = -1;
            OnFinished();
        }
    }
}
