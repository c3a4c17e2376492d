/*
 * Handles swipes and the first match pass on the board. Each swipe is turned into a one-step move
 * from the slot under its start point. It is handed to the swap manager only when the target lies
 * on the field. Initialize locks input and runs a full match pass.
 */
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Starts play on a new board: a swipe swaps the item under its start with the neighbour in
    /// its direction.
    /// </summary>
    public class GamePlayManager : IGamePlayManager
    {
        private readonly IInputManager _inputManager;
        private readonly IIndicesHelper _indicesHelper;
        private readonly ISwapItemsManager _swapItemsManager;
        private readonly IMatchingHandler _matchingHandler;

        public GamePlayManager(IInputManager inputManager, IIndicesHelper indicesHelper, ISwapItemsManager swapItemsManager, IMatchingHandler matchingHandler)
        {
            _inputManager = inputManager;
            _indicesHelper = indicesHelper;
            _swapItemsManager = swapItemsManager;
            _matchingHandler = matchingHandler;
            // Subscribed in the constructor, so swipes are handled from construction on, even
            // before Initialize.
            _inputManager.Swype += HandleSwype;
        }

        public void Initialize()
        {
            _inputManager.LockInput();
            _matchingHandler.HandleAllMatch();
        }

        private void HandleSwype(object sender, EventArgsGeneric<Vector3, Vector3> e)
        {
            // A negative index means the swipe started outside any slot, and it is ignored.
            var indexFrom = _indicesHelper.GetIndicesFromPosition(e.SomeFirstObject, out var indices);
            if (indexFrom < 0)
            {
                return;
            }
            var delta = e.SomeSecondObject - e.SomeFirstObject;
            // The larger delta axis wins. A delta of (0.3, -1.2) gives (0, -1). A tie or a zero
            // delta picks the vertical axis, with downward for a y that is not above 0.
            var to = indices + (Mathf.Abs(delta.x) > Mathf.Abs(delta.y) ? new Vector2Int(delta.x > 0 ? 1 : -1, 0) : new Vector2Int(0, delta.y > 0 ? 1 : -1));
            // A step off the field edge is dropped and no swap is requested.
            if (_indicesHelper.IsValidIndices(to))
            {
                _swapItemsManager.ProcessSwap(indexFrom, _indicesHelper.GetIndex(to.x, to.y));
            }
        }
    }
}
