using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The shop offers running for the player ("actions"), each bound to a shop item and to the
    /// names of the checks that started it.
    /// </summary>
    public interface IActionsManager
    {
        event EventHandler<EventArgsGeneric<ActionInProgress>> ActionPresented;
        event EventHandler<EventArgsGeneric<bool>> InitializedStateChanged;

        bool Initialized { get; }
        List<ActionInProgress> Actions { get; }

        void Init();
        IShopItem FindItemWithProductId(string productId);
        void CancelAllActionsWithCheck(string checkType, string reason);
        void ResetAllActionsWithCheck(string checkName);
    }
}
