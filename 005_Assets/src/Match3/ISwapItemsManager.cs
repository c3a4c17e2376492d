/*
 * Declares swapping items between two indices, with events before and after a swap and on turn
 * count changes.
 */
using Match3;
using System;
using Common;

namespace Match3
{
    public interface ISwapItemsManager
    {
        event EventHandler CountTurnsChanged;
        event EventHandler BeforeSwap;
        event EventHandler<EventArgsGeneric<Int32, Int32>> AfterSwap;

        void ProcessSwap(Int32 indexFrom, Int32 indexTo);
    }
}
