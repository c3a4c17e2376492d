/*
 * Queues interactive objects for showing and runs at most fifteen show commands at once, starting
 * the pending objects nearest the camera first. While anything is pending or running, it registers
 * itself with the transactions holder. Pending and running objects both count against the camera:
 * the necessary objects count as loaded only when none of them lies inside the camera rectangle,
 * and a change in that status is raised as an event. Each finished command frees a slot and starts
 * the next pending object, so the queue drains through Done events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts._api.InteractiveObject.Loader
{
    public class ShowInteractiveLoaderQueue : IShowInteractiveLoader, ILoadingInteractiveTransaction
    {
        private readonly ILoadingInteractiveTransactionsHolder _transactionsHolder;
        /// <summary>
        /// Caps the running commands; for example, 20 pending objects start 15 commands, and the
        /// other 5 start only as Done events free slots.
        /// </summary>
        private const int MAX_PARALLEL_COMMANDS = 15;
        private List<ShowInteractiveInfo> _interactives = new List<ShowInteractiveInfo>();
        private List<IInteractiveCommand> _currentCommands = new List<IInteractiveCommand>();
        private bool _isWorking = true;
        private Rect _cameraRect;
        /// <summary>
        /// Last reported status; starts false, so the first check that finds no visible work raises
        /// a true event.
        /// </summary>
        private bool _currentNecessaryObjectsLoadedStatus;

        public ShowInteractiveLoaderQueue(ILoadingInteractiveTransactionsHolder transactionsHolder)
        {
            _transactionsHolder = transactionsHolder;
        }

        public void Load(IInteractiveObjectVisual interactive, bool force)
        {
            // Registers only on the first item of a new batch, when nothing is pending or running,
            // so the holder sees one transaction per batch.
            if (_interactives.Count == 0 && _currentCommands.Count == 0) {
                _transactionsHolder.AddTransaction(this);
            }

            _interactives.Add(new ShowInteractiveInfo(interactive, force));
            UpdateNecessaryObjectsLoadedStatus();
            interactive.MarkAsReadyToShow();
            TryToExecuteNextCommand();
        }

        /// <summary>
        /// An object counts as necessary when its position falls inside the camera rectangle; both
        /// waiting and in-flight objects keep this false.
        /// </summary>
        public bool IsNecessaryObjectsLoaded => _interactives.All(i => !_cameraRect.Contains(i.Visual.Position)) && _currentCommands.All(c => !_cameraRect.Contains(c.InteractiveObject.Position));

        public event EventHandler<EventArgsGeneric<bool>> NecessaryObjectsLoadedStateChanged;

        public void SetCameraRect(Rect cameraRect)
        {
            _cameraRect = cameraRect;
            // Re-sorts pending objects by distance from the camera centre, so the nearest are
            // dequeued first; objects added later by Load are appended after this order.
            _interactives = _interactives.OrderBy(i => Vector2.Distance(cameraRect.center, i.Visual.Position)).ToList();
            UpdateNecessaryObjectsLoadedStatus();
            TryToExecuteNextCommand();
        }

        public void SetWorkingStatus(bool isWorking)
        {
            _isWorking = isWorking;
            TryToExecuteNextCommand();
        }

        public void Reset()
        {
            // Unregisters only if a transaction was opened, keeping add and remove calls paired.
            if (_interactives.Count > 0 || _currentCommands.Count > 0) {
                _transactionsHolder.RemoveTransaction(this);
            }

            _interactives.Clear();
            UpdateNecessaryObjectsLoadedStatus();
            // Unsubscribing means commands still running ignore their later Done, so they neither
            // touch the cleared list nor start new work.
            foreach (var command in _currentCommands) {
                command.Done -= HandleCommandFinished;
            }

            _currentCommands.Clear();
            // Resumes working after a reset, but starts nothing until the next Load or state call.
            _isWorking = true;
        }

        private void TryToExecuteNextCommand()
        {
            // Fills free slots until the cap is reached, work is paused, or nothing is pending.
            while (_isWorking && _currentCommands.Count < MAX_PARALLEL_COMMANDS) {
                if (_interactives.Count == 0) {
                    return;
                }

                ExecuteNextCommand();
            }
        }

        private void ExecuteNextCommand()
        {
            // Always takes the head of the list, which SetCameraRect keeps sorted by camera
            // distance.
            var interactiveInfo = _interactives[0];
            DebugTimers.StepAll("load " + interactiveInfo.Visual.NameInteractive);
            _interactives.RemoveAt(0);
            var command = new ShowInteractiveCommand(interactiveInfo.Force);
            // Subscribes before Execute, so a Done raised during Execute is still handled.
            command.Done += HandleCommandFinished;
            _currentCommands.Add(command);
            command.Execute(interactiveInfo.Visual);
        }

        private void HandleCommandFinished(object sender, EventArgs e)
        {
            var command = (IInteractiveCommand) sender;
            command.Done -= HandleCommandFinished;
            _currentCommands.Remove(command);

            // The batch is over only when nothing is pending or running, which closes the
            // transaction opened by Load.
            if (_interactives.Count == 0 && _currentCommands.Count == 0) {
                _transactionsHolder.RemoveTransaction(this);
            }

            UpdateNecessaryObjectsLoadedStatus();
            TryToExecuteNextCommand();
        }

        private void UpdateNecessaryObjectsLoadedStatus()
        {
            var status = IsNecessaryObjectsLoaded;
            if (status != _currentNecessaryObjectsLoadedStatus) {
                _currentNecessaryObjectsLoadedStatus = status;
                OnNecessaryObjectsLoadedStateChanged(new EventArgsGeneric<bool>(_currentNecessaryObjectsLoadedStatus));
            }
        }

        protected virtual void OnNecessaryObjectsLoadedStateChanged(EventArgsGeneric<bool> e)
        {
            NecessaryObjectsLoadedStateChanged?.Invoke(this, e);
        }
    }
}
