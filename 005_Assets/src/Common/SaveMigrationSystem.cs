/*
 * Runs an ordered chain of save migration commands for one migration type, passing the same save
 * dictionary through each command in turn. Initialize builds the command instances once through
 * the factory, and Migrate starts the chain at index 0. A command that is not needed is skipped.
 * Otherwise the system subscribes to its Done event, and that event advances to the next command.
 * When the index passes the end of the array, the run state is reset and MigrateFinished fires
 * with the final dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
    public class SaveMigrationSystem : ISaveMigrationSystem
    {
        private readonly ISaveMigrationCommandsFactory _factory;
        public event System.EventHandler<EventArgsGeneric<Dictionary<string, object>>> MigrateFinished;

        /// <summary>
        /// Filled once by Initialize with one command instance per command type, and those
        /// instances are reused by every later migration.
        /// </summary>
        private Dictionary<SaveMigrationType, ISaveMigrationCommand[]> _commands;
        /// <summary>
        /// True while a chain is running. A Migrate call made during that time logs an error and
        /// finishes at once with its save untouched.
        /// </summary>
        private bool _migrateInProgress;
        private SaveMigrationType _currentMigrationType;
        private int _currentCommandIndex;
        private bool _isInitialized;

        public SaveMigrationSystem(ISaveMigrationCommandsFactory factory)
        {
            _factory = factory;
        }

        public void Migrate(SaveMigrationType migrationType, Dictionary<string, object> save)
        {
            Initialize();

            if (_migrateInProgress)
            {
                Debug.LogError("SaveMigrationSystem: migration already in progress.");
                OnMigrateFinished(new EventArgsGeneric<Dictionary<string, object>>(save));
                return;
            }

            // An unknown type or an empty command list finishes immediately with the input
            // dictionary.
            if (!_commands.ContainsKey(migrationType) || _commands[migrationType].Length == 0)
            {
                OnMigrateFinished(new EventArgsGeneric<Dictionary<string, object>>(save));
                return;
            }

            _currentMigrationType = migrationType;
            _currentCommandIndex = 0;
            _migrateInProgress = true;

            MigrateNextCommand(save);
        }

        /// <summary>
        /// Safe to call repeatedly, because only the first call builds commands. The Local order
        /// matters, since each command sees the save as the earlier commands left it.
        /// </summary>
        public void Initialize()
        {
            if (_isInitialized) return;
            var pairs = new Dictionary<SaveMigrationType, SaveMigrationCommandType[]>
            {
                {SaveMigrationType.Server, new[] {SaveMigrationCommandType.ServerMigration}},
                {
                    SaveMigrationType.Local,
                    new[]
                    {
                        SaveMigrationCommandType.ObjectivesMigration,
                        SaveMigrationCommandType.PlayerWalletMigration,
                        SaveMigrationCommandType.LosingStreakMigration,
                        SaveMigrationCommandType.DontGiveUpMigration,
                        SaveMigrationCommandType.TutorialsMigration,
                        SaveMigrationCommandType.DinoTutorialMigration,
                        SaveMigrationCommandType.OffersMigrationCommand,
                        SaveMigrationCommandType.InteractivesMigration,
                        SaveMigrationCommandType.StoryTutorialMigration,
                        SaveMigrationCommandType.RestorationCelebrations,
                        SaveMigrationCommandType.CelebrationsRefactoring_RemoveUnusedFlowchartVariables,
                        SaveMigrationCommandType.CelebrationsRefactoring_PoseidonRestoration,
                        SaveMigrationCommandType.CelebrationsRefactoring_CelebrationStatesMigration,
                        SaveMigrationCommandType.RestorationCelebrationsEndingMigration
                    }
                }
            };
            _commands = new Dictionary<SaveMigrationType, ISaveMigrationCommand[]>();

            foreach (var pair in pairs)
            {
                // The factory is called once for each command type in each list.
                _commands[pair.Key] = pair.Value.Select(_factory.Create).ToArray();
            }
            _isInitialized = true;
        }

        private void MigrateNextCommand(Dictionary<string, object> save)
        {
            if (!_commands.ContainsKey(_currentMigrationType) ||
                !_commands[_currentMigrationType].Contains(_commands[_currentMigrationType][_currentCommandIndex]))
            {
                EndCommandMigration(save);
                return;
            }

            // A command that reports no migration needed is skipped without subscribing to it.
            if (!_commands[_currentMigrationType][_currentCommandIndex].IsMigrationNeeded(save))
            {
                EndCommandMigration(save);
                return;
            }

            // Subscribing must happen before Do, because commands can raise Done synchronously
            // inside Do, as both commands shown do. Subscribing afterwards would miss the event
            // and stall the chain.
            _commands[_currentMigrationType][_currentCommandIndex].Done += DoWhenMigrationCommandDone;
            _commands[_currentMigrationType][_currentCommandIndex].Do(save);
        }

        /// <summary>
        /// Unsubscribes so that the reused command instance cannot advance a later chain twice,
        /// then continues with the dictionary the command handed back.
        /// </summary>
        private void DoWhenMigrationCommandDone(object sender, EventArgsGeneric<Dictionary<string, object>> e)
        {
            ((ISaveMigrationCommand) sender).Done -= DoWhenMigrationCommandDone;
            EndCommandMigration(e.SomeObject);
        }

        private void EndCommandMigration(Dictionary<string, object> save)
        {
            // With synchronous commands, the whole chain runs as nested calls on one stack. For
            // the 14 Local commands, finishing index 13 increments the index to 14, which fails
            // the check below and ends the run.
            _currentCommandIndex++;

            if (_currentCommandIndex < _commands[_currentMigrationType].Length)
            {
                MigrateNextCommand(save);
                return;
            }

            // State is reset before MigrateFinished is raised, so a handler may start a new
            // migration without hitting the in-progress guard.
            _migrateInProgress = false;
            _currentCommandIndex = 0;
            _currentMigrationType = SaveMigrationType.Unknown;
            OnMigrateFinished(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        protected virtual void OnMigrateFinished(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = MigrateFinished;
            if (handler != null) handler(this, e);
        }
    }
}
