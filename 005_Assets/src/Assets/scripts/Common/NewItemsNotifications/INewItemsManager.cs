/*
 * Keeps NewItemData entries tagged with NewItemTypes. Items are added by type and id or as data,
 * read all at once or per type, and removed singly, per type, or by id prefix within a type.
 * Changed carries a NewItemTypes value.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Assets.scripts.Common.NewItemsNotifications
{
    public interface INewItemsManager
    {
        event EventHandler<EventArgsGeneric<NewItemTypes>> Changed;

        IEnumerable<NewItemData> GetItems();
        IEnumerable<NewItemData> GetItems(NewItemTypes type);
        void Add(NewItemTypes type, string id);
        void Add(NewItemData data);
        void Remove(NewItemData data);
        void Remove(NewItemTypes type);
        void Remove(NewItemTypes type, string id);
        void RemoveWithPrefix(NewItemTypes type, string prefix);
    }
}
