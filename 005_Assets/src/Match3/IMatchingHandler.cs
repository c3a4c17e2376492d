/*
 * Handles matching for an index pair or for all matches, optionally ignoring shuffle, and applies
 * a pike to a slot.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface IMatchingHandler
    {
        void Handle(int indexFrom, int indexTo, bool fromInput, bool ignoreShuffle = false);
        void ApplyPike(ISlot slot, List<SlotDamageData> damageData);
        void HandleAllMatch(bool ignoreShuffle = false);
    }
}
