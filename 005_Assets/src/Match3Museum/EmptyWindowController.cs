/*
 * Defines a window controller whose constructor ignores its argument and adds nothing.
 */
using Common;

namespace Match3Museum
{
	public class EmptyWindowController : Window
	{
		public EmptyWindowController(LogicAtomWindow typeWindow)
		{
		}
	}
}
