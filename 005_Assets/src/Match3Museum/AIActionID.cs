/*
 * Four action kinds: move to a point, destroy an entity, turn, stop.
 */
namespace Match3Museum
{
    public enum AIActionID
    {
        MoveToPointAction,
        DestroyEntityAction,
        TurnAction,
        StopAction
    }
}
