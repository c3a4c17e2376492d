/*
 * Turns the character toward the horizontal input direction and feeds the input's magnitude to the
 * animator.
 */
using UnityEngine;

public class CharacterMotion : MonoBehaviour {
	private Animator animator;

	private void Start() {
		animator = GetComponent<Animator>();
	}

	private void Update() {
		var xControl = Input.GetAxis("Horizontal");

		var rot = transform.localEulerAngles;
		// Zero input keeps the previous facing.
		if(xControl < 0) {
			rot.y = 180;
		} else if(xControl > 0) {
			rot.y = 0;
		}
		transform.localRotation = Quaternion.Euler(rot);
		
		animator.SetFloat("Forward", Mathf.Abs(xControl));
	}
}
