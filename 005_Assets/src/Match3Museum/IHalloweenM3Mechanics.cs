/*
 * Declares only an Enable and Disable pair, exposing no state.
 */
namespace Match3Museum
{
	public interface IHalloweenM3Mechanics
	{
		void Enable();
		void Disable();
	}
}
