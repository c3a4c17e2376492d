/*
 * Contract for removing items of one type from a list of slots.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface IRemoveItems
    {
        #region Methods:Public
        void Remove( ItemType itemType, List<ISlot> arrSlots, bool withWorkers );
        #endregion
    }
}
