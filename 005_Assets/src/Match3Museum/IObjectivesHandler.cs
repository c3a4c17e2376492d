using System;
using System.Collections.Generic;
using Common;
using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Hands the slots a hit destroyed to its listeners, which add what the objectives collect
    /// from them, and counts that in.
    /// </summary>
    public interface IObjectivesHandler
    {
        event EventHandler<EventArgsGeneric<List<SlotDamageData>, TypeDamage>> DestroyedItemsProcessingStarted;

        event EventHandler<EventArgsGeneric<SlotDamageData, ISlot, Dictionary<ItemDescription, int>, Dictionary<ItemDescription, List<MovedToHudData>>>> DestroyedItemProcessing;

        event EventHandler<EventArgsGeneric<List<SlotDamageData>, TypeDamage>> DestroyedItemsProcessingFinished;

        void ProcessDestroyedItems(List<SlotDamageData> damageData, TypeDamage typeDamage);
    }
}
