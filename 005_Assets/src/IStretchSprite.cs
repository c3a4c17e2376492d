/*
 * A contract that stretches a sprite between an initial and a final position, with an option to
 * mirror along Z.
 */
using UnityEngine;

public interface IStretchSprite
{
	void Strech(Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ);
}
