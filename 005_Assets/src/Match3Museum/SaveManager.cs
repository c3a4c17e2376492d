/*
 * A save asks subscribers to fill a new repository, then lets them adjust its raw dictionary, and
 * writes the result as JSON, first to the backup copy and then to the main file. Nothing is saved
 * until Activate. While any transaction holder is registered, a save is deferred, and the last
 * StopTransaction runs it with the flags of the latest deferred call. Load reads the main file,
 * falling back to the backup, runs local migration, and rewrites the files when the migrated JSON
 * differs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Writes the save as JSON to save.json in the persistent data folder. The "~" copy is written
    /// and, with checkConsistency, read back first; doCleanup removes it once the main file stands.
    /// A save read is migrated first (SaveMigrationType.Local) and written back when that changed it.
    /// </summary>
    public class SaveManager : ISaveManager
    {
        private const string FileName = "save.json";
        private const string BackupPrefix = "~";

        /// <summary>
        /// Being a set, each holder counts once, so a holder started twice is cleared by one stop.
        /// </summary>
        private readonly HashSet<ITransactionHolder> _transactions = new HashSet<ITransactionHolder>();
        private readonly ISaveMigrationSystem _saveMigrationSystem;
        private bool _isActive;
        private bool _isSavePending;
        /// <summary>
        /// Each deferred Save overwrites these. Example: Save(true, true) and then Save(false,
        /// false) during a transaction end in one save with false, false.
        /// </summary>
        private bool _pendingCheckConsistency;
        private bool _pendingDoCleanup;

        public event EventHandler<EventArgsGeneric<IDataRepository>> BeforeSavingToRepository;
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> BeforeSaving;

        public SaveManager(ISaveMigrationSystem saveMigrationSystem)
        {
            _saveMigrationSystem = saveMigrationSystem;
        }

        public void Activate()
        {
            _isActive = true;
        }

        public void Save(bool checkConsistency = true, bool doCleanup = true)
        {
            if (!_isActive)
            {
                return;
            }
            if (_transactions.Count > 0)
            {
                _pendingCheckConsistency = checkConsistency;
                _pendingDoCleanup = doCleanup;
                _isSavePending = true;
                return;
            }
            SaveInternal(checkConsistency, doCleanup);
        }

        public void StartTransaction(ITransactionHolder holder)
        {
            _transactions.Add(holder);
        }

        public void StopTransaction(ITransactionHolder holder)
        {
            // Stopping an unknown holder, leaving other holders registered, or having no deferred
            // save does nothing.
            if (!_transactions.Remove(holder) || _transactions.Count > 0 || !_isSavePending)
            {
                return;
            }
            _isSavePending = false;
            SaveInternal(_pendingCheckConsistency, _pendingDoCleanup);
        }

        public IDataRepository Load()
        {
            // A main file that is missing or does not decode to a dictionary falls back to the
            // backup; when both fail, null is returned.
            var dictionary = Read(GetPath(FileName)) ?? Read(GetPath(BackupPrefix + FileName));
            if (dictionary == null)
            {
                return null;
            }
            // JSON of the data before migration, compared afterwards to tell whether migration
            // changed anything.
            var json = MiniJSON.jsonEncode(dictionary);
            // The migration reports its result through MigrateFinished, and this handler replaces
            // the local dictionary with it. The handler is detached right after Migrate; without
            // the event, the dictionary as read is kept.
            EventHandler<EventArgsGeneric<Dictionary<string, object>>> migrateFinished = (sender, e) => dictionary = e.SomeObject;
            _saveMigrationSystem.MigrateFinished += migrateFinished;
            _saveMigrationSystem.Migrate(SaveMigrationType.Local, dictionary);
            _saveMigrationSystem.MigrateFinished -= migrateFinished;
            var migratedJson = MiniJSON.jsonEncode(dictionary);
            if (migratedJson != json)
            {
                // This rewrite does not check _isActive, and it runs with the consistency check
                // and cleanup.
                Write(migratedJson, true, true);
            }
            return dictionary.ToRepository();
        }

        private void SaveInternal(bool checkConsistency, bool doCleanup)
        {
            var repository = new DataRepository();
            // Both events fill the same repository in order, so BeforeSaving handlers see the raw
            // dictionary that BeforeSavingToRepository handlers filled.
            var beforeSavingToRepository = BeforeSavingToRepository;
            if (beforeSavingToRepository != null)
            {
                beforeSavingToRepository(this, new EventArgsGeneric<IDataRepository>(repository));
            }
            var beforeSaving = BeforeSaving;
            if (beforeSaving != null)
            {
                beforeSaving(this, new EventArgsGeneric<Dictionary<string, object>>(repository.GetRawDictionary()));
            }

            Write(MiniJSON.jsonEncode(repository.GetRawDictionary()), checkConsistency, doCleanup);
        }

        private static void Write(string json, bool checkConsistency, bool doCleanup)
        {
            var backupPath = GetPath(BackupPrefix + FileName);
            // The backup is written first, so if writing the main file fails, the new data is
            // still in the backup that Load falls back to.
            File.WriteAllText(backupPath, json);
            // When the backup does not read back as a dictionary, the main file stays untouched
            // and the backup remains.
            if (checkConsistency && Read(backupPath) == null)
            {
                Debug.LogError("save is not consistent, " + FileName + " is kept");
                return;
            }
            File.WriteAllText(GetPath(FileName), json);
            if (doCleanup)
            {
                // Without cleanup, the backup stays next to the main file with the same content.
                File.Delete(backupPath);
            }
        }

        private static Dictionary<string, object> Read(string path)
        {
            return File.Exists(path) ? MiniJSON.jsonDecode(File.ReadAllText(path)) as Dictionary<string, object> : null;
        }

        private static string GetPath(string fileName)
        {
            // Both files live in Unity's persistent data path.
            return Path.Combine(Application.persistentDataPath, fileName);
        }
    }
}
