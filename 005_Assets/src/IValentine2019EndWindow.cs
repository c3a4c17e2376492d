/*
 * A contract for an end window that receives a boolean win-or-loss flag.
 */
using UnityEngine;

public interface IValentine2019EndWindow {
	void SetWin(bool win);
}
