/*
 * Base prefab hook for item health; its default SetHp ignores values.
 */
using UnityEngine;

namespace Match3 {
	public class DestroyableItemPrefabController : MonoBehaviour {
		public virtual void SetHp(int curHp, int maxHp) {
		}
	}
}
