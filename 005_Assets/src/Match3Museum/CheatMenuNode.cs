/*
 * An entry in a cheat menu list that is either a cheat item or a named subgroup, depending on
 * which constructor built it; the other field keeps its default value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public class CheatMenuNode
    {
        private KeyValuePair<string, CheatMenuGroup> _group;

        private CheatItem _item;

        public KeyValuePair<string, CheatMenuGroup> Group { get => _group; }
        public CheatItem Item { get => _item; }

        public CheatMenuNode(CheatItem item)
        {
            _item = item;
        }

        public CheatMenuNode(KeyValuePair<string, CheatMenuGroup> group)
        {
            _group = group;
        }
    }
}
