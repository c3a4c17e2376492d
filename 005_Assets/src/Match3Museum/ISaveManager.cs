using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Collects every service's state into one repository and writes it to the local save. Nothing
    /// but a save migrated on Load is written before Activate or while a transaction is open.
    /// </summary>
    public interface ISaveManager
    {
        event EventHandler<EventArgsGeneric<IDataRepository>> BeforeSavingToRepository;
        event EventHandler<EventArgsGeneric<Dictionary<string, object>>> BeforeSaving;

        void Activate();

        void Save(bool checkConsistency = true, bool doCleanup = true);

        void StartTransaction(ITransactionHolder holder);

        void StopTransaction(ITransactionHolder holder);

        /// <summary>
        /// The last save, migrated to the current form, or null when there is none.
        /// </summary>
        IDataRepository Load();
    }
}
