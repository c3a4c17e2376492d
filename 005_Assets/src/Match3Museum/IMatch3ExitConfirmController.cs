/*
 * Exposes two events, one for leaving the match-three game and one for continuing it.
 */
namespace Match3Museum
{
	using System;

	public interface IMatch3ExitConfirmController
    {
        event EventHandler OnExitFromGame;

        event EventHandler OnContinueGame;
    }
}
