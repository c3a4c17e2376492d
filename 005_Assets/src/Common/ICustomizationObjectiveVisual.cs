/*
 * The visual for a customization objective: an int id, a description key, owned, available and
 * active flags, and a Release call that takes the UI binder.
 */
using UnityEngine.UI;
using Match3Museum;

namespace Common {
	public interface ICustomizationObjectiveVisual {
		int Id { get; }
		void SetDescriptionKey(string key);
		void SetId(int id);
		void SetIsOwned(bool owned);
		void SetIsAvailable(bool available);
		void SetIsActive(bool active);
		void Release(UIBinder<EventSources> binder);
	}
}
