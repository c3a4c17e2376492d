/*
 * The ways a game can end: win, out of moves, out of time, retry or cancel.
 */
namespace Match3
{
    public enum GameResultType
    {
        Win,
        OutOfMoves,
        OutOfTime,
        Retry,
        Cancel
    }
}
