/*
 * Contract for searching slots grouped by item type from a changed index, and for stepping to
 * adjacent slots.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface ISearch
    {
        #region Methods:Public
        Dictionary<ItemType, List<ISlot>> Search( int indexWhereChanged, Dictionary<int, ISlot> handled );
        ISlot GetNextSlot( int index );
        ISlot GetPrevSlot( int index );
        #endregion
    }
}
