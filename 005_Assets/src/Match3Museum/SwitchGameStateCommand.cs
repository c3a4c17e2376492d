/*
 * Command that switches the states manager to a fixed game state and reports completion at once.
 */
using Assets.scripts.Common.States;
using Common;

namespace Match3Museum
{
    public class SwitchGameStateCommand : Command
    {
        private readonly IStatesManager<GameStateTypes> _statesManager;
        private readonly GameStateTypes _state;

        public SwitchGameStateCommand(IStatesManager<GameStateTypes> statesManager, GameStateTypes state)
        {
            _statesManager = statesManager;
            _state = state;
        }

        public override void Do()
        {
            _statesManager.SetState(_state);
            // Completion follows SetState directly, so the command finishes within Do.
            OnDone();
        }
    }
}
