/*
 * Exposes one read-only flag telling whether play was clicked.
 */
namespace Match3Museum
{
	public interface ISelectBoostWindowController
	{
		bool IsPlayClicked { get; }
	}
}
