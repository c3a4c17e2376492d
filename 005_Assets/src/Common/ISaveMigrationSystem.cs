/*
 * Migrates a save dictionary for a server or local migration type after Initialize and reports a
 * dictionary through MigrateFinished.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public interface ISaveMigrationSystem
    {
        event EventHandler<EventArgsGeneric<Dictionary<string, object>>> MigrateFinished;

        void Migrate(SaveMigrationType migrationType, Dictionary<string, object> save);

        void Initialize();
    }
}
