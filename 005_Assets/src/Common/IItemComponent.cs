/*
 * Exposes a GameObject.
 */
using UnityEngine;

namespace Common {
	public interface IItemComponent {
		GameObject GameObject { get; }
	}
}
