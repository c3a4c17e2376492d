/*
 * A UI event source that uses UnityAction callbacks for listeners, pointer down and pointer up. It
 * also offers a manual Invoke, a name, and a raycast target toggle.
 */
using UnityEngine.Events;

namespace Common {
	public interface IEventSource {
		void AddListener(UnityAction action);
		void AddPointerDown(UnityAction action);
		void AddPointerUp(UnityAction action);
		void RemoveListener(UnityAction action);
		string GetName();
		void Invoke();
		void SetRaycastTargetState(bool state);
	}
}
