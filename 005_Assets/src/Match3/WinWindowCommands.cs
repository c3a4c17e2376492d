/*
 * Two commands used at the end of a level. PlayerAddRewardCommand logs a message, unlocks input
 * and completes. ShowAllObjectivesDone asks the finalizer to show the all-objectives-done state
 * and completes as soon as that call returns.
 */
using Common;
using UnityEngine;

namespace Match3
{
    public class PlayerAddRewardCommand : Command
    {
        private readonly IMatch3Finalizer _finalizer;
        private readonly IInputManager _inputManager;

        public PlayerAddRewardCommand(IMatch3Finalizer finalizer, ICoroutine coroutine, IInputManager inputManager)
        {
            _finalizer = finalizer;
            _inputManager = inputManager;
        }

        public override void Do()
        {
                Debug.Log("WinWindowAddMoney done ");
                // Input is unlocked before completion is signalled.
                _inputManager.UnLockInput();
                OnDone();
        }
    }

    public class ShowAllObjectivesDone : Command
    {
        private readonly IMatch3Finalizer _finalizer;

        public ShowAllObjectivesDone(IMatch3Finalizer finalizer, ICoroutine coroutine)
        {
            _finalizer = finalizer;
        }

        public override void Do()
        {
            // Completion follows the call directly, so anything the finalizer starts does not hold
            // up the next command.
            _finalizer.ShowAllObjectivesDone();
            OnDone();
        }
    }
}
