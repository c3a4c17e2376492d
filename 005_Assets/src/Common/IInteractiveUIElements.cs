/*
 * Binds UI elements to a binder, where the optional id defaults to 0.
 */
namespace Common {
	public interface IInteractiveUIElements {
		void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = default(int) );
	}
}
