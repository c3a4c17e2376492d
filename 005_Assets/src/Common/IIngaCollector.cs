/*
 * Exposes a single Init call.
 */
namespace Common {
	public interface IIngaCollector {
		void Init();
	}
}
