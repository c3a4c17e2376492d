/*
 * A contract for a building whose level can be set, updated or reset, and which reports an
 * EventSources value.
 */
using UnityEngine;

public interface IUpgradableBuilding 
{
	EventSources GetEventSource();
	void SetLevel(int level);
	void UpdateLevel(int level);
	void ResetLevel();
}
