/*
 * Replaces the boolean flag is_dont_show_give_up with a list under dont_show_give_up that holds
 * one DontGiveUpState of type Snowflakes, carrying the old flag's value. Do removes both the old
 * flag and any earlier list, then raises Done with the same dictionary.
 */
using System;
using System.Collections.Generic;
using Match3Museum;

namespace Common
{
    public class DontGiveUpMigrationCommand : ISaveMigrationCommand
    {
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            var migrationValue = ParseUtils.Parse("is_dont_show_give_up", save, false);
            // The existing dont_show_give_up value is removed before the one-element list is
            // serialized under that key, so it is replaced rather than merged.
            save.Remove("dont_show_give_up");

            var state = new DontGiveUpState(migrationValue, DontGiveUpType.Snowflakes);
            ParseUtils.SerializeRepositoriesList("dont_show_give_up", save, new List<DontGiveUpState>{state});

            save.Remove("is_dont_show_give_up");
            
            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var isOldKeyNeeded = ParseUtils.Parse("is_dont_show_give_up", save, false);

            // A missing or false flag means no migration, and in that case the old key is left in
            // the save.
            return isOldKeyNeeded;
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if(handler != null)
                handler(this, e);
        }
    }
}
