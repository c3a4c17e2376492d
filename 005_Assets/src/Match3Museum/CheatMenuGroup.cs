/*
 * A named level of the cheat menu tree that holds its list of nodes and a link to its parent group
 * for walking back up.
 */
using System.Collections.Generic;

namespace Match3Museum
{
    public class CheatMenuGroup 
	{
		private List<CheatMenuNode> _list;
		private CheatMenuGroup _parent;

		private string _name;

		public CheatMenuGroup Parent => _parent;
		public string Name => _name;
		public List<CheatMenuNode> List => _list;

		public CheatMenuGroup(List<CheatMenuNode> list, string name, CheatMenuGroup parent)
		{
			_list = list;
			_name = name;
			_parent = parent;
		}
	}
}
