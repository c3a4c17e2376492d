/*
 * Starts and stops idle action generation, with a settable unique id.
 */
namespace Common {
	public interface IIdleActionsController {
		string IdleUniqueId { get; set; }

		void StartGenerateActions();
		void Stop();
	}
}
