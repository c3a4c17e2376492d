/*
 * Shakes the main camera on each enable by overwriting its view matrix every frame with a smoothed
 * random offset scaled by a curve, then hands control back to the transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour {
	private Vector3 _currentVelocity = new Vector3();

	[SerializeField]
	private AnimationCurve _curve = AnimationCurve.Linear(0, 0, 1, 0);
	[SerializeField]
	private float _duration = 3.0f;
	[SerializeField]
	private float _smooth = 2.0f;

	private void OnEnable() {
		ResetState();
		
		StartCoroutine(ShakeAnim(_duration));
	}

	private void OnDisable() {
		ResetState();
	}

	private void ResetState() {
		StopAllCoroutines();
		
		Camera.main.ResetWorldToCameraMatrix();
	}
	
	private IEnumerator ShakeAnim(float duration) {
		var main = Camera.main;

		var time = 0.0f;
		var offset = Vector3.zero;

		while(time < duration) {
			// Curve is sampled at normalized time; with duration 3 and time 1.5 it reads the curve
			// at 0.5.
			var force = _curve.Evaluate(1 / duration * time);
			var x = Random.Range(-1f, 1f) * force;
			var y = Random.Range(-1f, 1f) * force;
			
			offset = Vector3.SmoothDamp(offset, new Vector3(x, y, 0), ref _currentVelocity, Time.deltaTime * _smooth);

			// Z is flipped because the view matrix looks down negative z, unlike the transform's
			// forward.
			var shakeMatrix = Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(
				main.transform.position + main.transform.rotation * offset,
				main.transform.rotation,
				Vector3.one).inverse;
			Camera.main.worldToCameraMatrix = shakeMatrix;
			
			time += Time.deltaTime;	
			yield return null;
		}
		
		main.ResetWorldToCameraMatrix();
	}
}
