/*
 * Event source for new-item changes. Added and Removed carry a type and an id, GroupRemoved a
 * type, and GroupWithPrefixRemoved a type and a string.
 */
using System;
using Common;

namespace Assets.scripts.Common.NewItemsNotifications
{
    public interface INewItemsModifier
    {
        event EventHandler<EventArgsGeneric<NewItemTypes, string>> Added;
        event EventHandler<EventArgsGeneric<NewItemTypes, string>> Removed;
        event EventHandler<EventArgsGeneric<NewItemTypes>> GroupRemoved;
        event EventHandler<EventArgsGeneric<NewItemTypes, string>> GroupWithPrefixRemoved;
    }
}
