/*
 * Defines an implementation of INewItemsModifier with four events: single-item Added and Removed,
 * keyed by a NewItemTypes value and a string; GroupRemoved, keyed by the type alone; and
 * GroupWithPrefixRemoved, keyed by a type and a string. Subclasses raise these through the
 * protected virtual On methods.
 */
using System;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.NewItemsNotifications
{
    public class BaseNewItemsModifier : INewItemsModifier
    {
        public event EventHandler<EventArgsGeneric<NewItemTypes, string>> Added;
        public event EventHandler<EventArgsGeneric<NewItemTypes, string>> Removed;

        /// <summary>
        /// Unlike the other three events, this one carries only the NewItemTypes value, with no
        /// string.
        /// </summary>
        public event EventHandler<EventArgsGeneric<NewItemTypes>> GroupRemoved;
        public event EventHandler<EventArgsGeneric<NewItemTypes, string>> GroupWithPrefixRemoved;

        protected virtual void OnAdded(EventArgsGeneric<NewItemTypes, string> e)
        {
            // The delegate is copied to a local before the null check, so a handler that
            // unsubscribes between the check and the call cannot cause a null invocation.
            EventHandler<EventArgsGeneric<NewItemTypes, string>> handler = Added;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnRemoved(EventArgsGeneric<NewItemTypes, string> e)
        {
            EventHandler<EventArgsGeneric<NewItemTypes, string>> handler = Removed;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnGroupRemoved(EventArgsGeneric<NewItemTypes> e)
        {
            EventHandler<EventArgsGeneric<NewItemTypes>> handler = GroupRemoved;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnGroupWithPrefixRemoved(EventArgsGeneric<NewItemTypes, string> e)
        {
            EventHandler<EventArgsGeneric<NewItemTypes, string>> handler = GroupWithPrefixRemoved;
            if (handler != null) handler(this, e);
        }
    }
}
