/*
 * Map configuration contract that returns a list of integers for a named area.
 */
namespace Match3Museum
{
	using System.Collections.Generic;

	public interface IMapConfig
    {
        List<int> GetArea(string name);
    }
}
