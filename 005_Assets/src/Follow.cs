/*
 * Keeps this object at a fixed offset from the target, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour {
	public Transform target;
	public Vector3 offset;

	private void LateUpdate () {
		if(target) {
			transform.position = target.position + offset;
		}
	}
}
