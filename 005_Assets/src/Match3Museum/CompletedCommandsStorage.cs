/*
 * Keeps a list of command keys marked as done. It writes the list into the repository whenever a
 * save is about to happen and replaces it from the repository when game state loads. Marking and
 * resetting each ask for a save at once, so the change reaches the repository through the
 * before-saving handler.
 */
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Keeps the keys of the scenario commands that have run once, saved under "completed_commands".
    /// </summary>
    public class CompletedCommandsStorage : ICompletedCommandsStorage
    {
        private const string SaveKey = "completed_commands";

        private readonly ISaveManager _saveManager;
        /// <summary>
        /// Marking checks for the key before adding it, so the list holds no duplicates.
        /// </summary>
        private List<string> _completed = new List<string>();

        public CompletedCommandsStorage(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public bool GetIsCommandCompleted(CommandDescription commandDescription)
        {
            return _completed.Contains(commandDescription.Key);
        }

        public void MarkCommandAsCompleted(CommandDescription commandDescription)
        {
            if (!_completed.Contains(commandDescription.Key))
            {
                _completed.Add(commandDescription.Key);
            }
            // The save happens even when the key was already marked.
            _saveManager.Save();
        }

        public void ResetCommandMarkAsCompleted(string commandName)
        {
            // A name that is not in the list changes nothing, but a save still follows.
            _completed.Remove(commandName);
            _saveManager.Save();
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(SaveKey, _completed);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The loaded list is copied into a new one instead of being held directly.
            _completed = new List<string>(e.SomeObject.Get(SaveKey, new List<string>()));
        }
    }
}
