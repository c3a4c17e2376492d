/*
 * Contract with paired StartListen and StopListen calls for notification toggle listening.
 */
namespace Match3Museum
{
	public interface INotificationToggleController
    {
        void StartListen();
        void StopListen();
    }
}
