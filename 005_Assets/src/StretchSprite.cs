using UnityEngine;

/// <summary>
/// Stretches its object from the first point to the second: placed at the middle, as long as the
/// distance and turned along it; mirrorZ flips it across its length.
/// </summary>
public class StretchSprite : MonoBehaviour, IStretchSprite
{
	public void Strech(Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ)
	{
		Vector3 direction = _finalPosition - _initialPosition;
		transform.position = _initialPosition + direction / 2f;
		transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
		transform.localScale = new Vector3(direction.magnitude, _mirrorZ ? -1f : 1f, 1f);
	}
}
