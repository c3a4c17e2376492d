/*
 * Window contract accepting objective GameObjects one at a time through AddObjective.
 */
namespace Match3Museum
{
	using UnityEngine;

	public interface IMatch3ExitConfirmWindow
    {
        void AddObjective(GameObject go);
    }
}
