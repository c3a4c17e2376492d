/*
 * Keeps per-group HUD visibility and raises VisibleChanged with the group and a flag. Alongside it
 * sit a BusyState, a BusyStateChanged event, and methods that add and remove IHudTransaction
 * objects.
 */
using System;
using Assets.scripts.Common.HUD.HudTransactions;
using Common;

namespace Assets.scripts.Common.HUD
{
    public interface IHudModel
    {
        event EventHandler<EventArgsGeneric<HudGroupTypes, bool>> VisibleChanged;
        event EventHandler<EventArgsGeneric<bool>> BusyStateChanged;
        void SetVisible(HudGroupTypes type, bool visible);
        bool IsVisible(HudGroupTypes type);
        void AddTransaction(IHudTransaction transaction);
        void RemoveTransaction(IHudTransaction transaction);
        bool BusyState { get; }
    }
}
