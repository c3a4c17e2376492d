/*
 * Single-event contract that raises CanShowItemChanged through a standard EventHandler.
 */
using System;

namespace Match3Museum
{
    public interface ITemporaryFixOfUnusedShopItems
    {
        event EventHandler CanShowItemChanged;
    }
}
