/*
 * Restart states: undefined, ready, deferred, or already done.
 */
namespace Common
{
    public enum RestartStatus
    {
        Undefined,
        ReadyToRestart,
        RestartWillBeLater,
        RestartWasBefore
    }
}
