/*
 * Whether something is idle or executing.
 */
namespace Fungus
{
    public enum ExecutionState
    {
        Idle,
        Executing
    }
}
