/*
 * Carries one matched item type in a public mutable field.
 */
using UnityEngine;

namespace Match3
{
    public sealed class MatchedItems
    {
        public ItemType matchedItem;
    }
}
