/*
 * Contract with a max-level flag, a MaxLevelReached event, and a Listen call.
 */
namespace Match3Museum
{
	using System;

	public interface IMaxLevelUIRestriction
    {
        event EventHandler MaxLevelReached;

        bool IsMaxLevelReached { get; }

        void Listen();
    }
}
