/*
 * A contract that maps a string ID to an old sprite name, a new sprite name and a fill-amount
 * angle.
 */
using UnityEngine;

public interface IRestorationCelebrationConfig
{
	string GetOldSpriteNameByID(string ID);
	string GetNewSpriteNameByID(string ID);
	float GetFillAmountAngelByID(string ID);
}
