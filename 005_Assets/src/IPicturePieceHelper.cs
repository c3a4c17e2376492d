/*
 * A contract that looks up a Material by room number and index within that room.
 */
using UnityEngine;

public interface IPicturePieceHelper
{
	Material GetMaterial(int room, int index);
}
