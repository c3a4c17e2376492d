/*
 * News contract where LoadNews is called and NewsLoaded delivers a list of strings.
 */
namespace Match3Museum
{
	using System;
	using System.Collections.Generic;
	using Common;

	public interface INewsManager
    {
        event EventHandler<EventArgsGeneric<List<string>>> NewsLoaded;

        void LoadNews();
    }
}
