/*
 * Handles lightning for two indices and their item types with a damage data list, returns a bool,
 * and raises UseBooster with items.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Match3
{
    public interface ILightningHandler
    {
        event EventHandler<EventArgsGeneric<List<IItem>>> UseBooster;
        bool HandleLightning(int indexFrom, int indexTo, ItemType itemFrom, ItemType itemTo, List<SlotDamageData> damageData);
    }
}
