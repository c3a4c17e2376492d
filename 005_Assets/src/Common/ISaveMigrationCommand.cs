/*
 * A migration step on a string-keyed save dictionary: a need check, Do, and a Done event carrying
 * a dictionary.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public interface ISaveMigrationCommand
    {
        event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        void Do(Dictionary<string, object> save);

        bool IsMigrationNeeded(Dictionary<string, object> save);
    }
}
