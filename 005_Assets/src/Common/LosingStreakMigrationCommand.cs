/*
 * Drops the losing_streak value from a save. Migration is needed only when that value parses as
 * nonzero. Do removes the key without checking it and raises Done with the same dictionary.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class LosingStreakMigrationCommand : ISaveMigrationCommand
    {
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            save.Remove("losing_streak");

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            // A missing key parses as 0, so saves without it, or with it set to zero, are not
            // migrated.
            var value = ParseUtils.Parse("losing_streak", save, 0);

            return value != 0;
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if(handler != null)
                handler(this, e);
        }
    }
}
