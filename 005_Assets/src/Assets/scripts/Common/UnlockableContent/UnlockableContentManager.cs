/*
 * Holds one unlockable content object for each enum type the factory builds, and answers unlock
 * queries and forced unlocks by type. The constructor builds the objects, relays their
 * unlock-state changes as manager events carrying the content type, hooks saving and loading, and
 * applies the celebrations config. Saved state is written as the whole list under one key. On load
 * it is restored by Id into the existing objects after they are reset. UpdateConfig gives each
 * content whose Id matches a config item's event Id a checks storage built from that item, and
 * Unlock runs it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.UnlockableContent
{
    public class UnlockableContentManager : IUnlockableContentManager
    {
        private readonly IUnlockableContentFactory _unlockableContentFactory;
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;
        private readonly ICelebrationsConfig _celebrationsConfig;
        private readonly IPoolManager _poolManager;

        private List<IUnlockableContent> _unlockableContents = new List<IUnlockableContent>();

        public UnlockableContentManager(IUnlockableContentFactory unlockableContentFactory, ISaveManager saveManager,
            IGameInitializator gameInitializator, ICelebrationsConfig celebrationsConfig, IPoolManager poolManager)
        {
            _unlockableContentFactory = unlockableContentFactory;
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
            _celebrationsConfig = celebrationsConfig;
            _poolManager = poolManager;

            // Every enum value is offered to the factory; values it returns null for, such as the
            // default, are left out.
            foreach (UnlockableContentTypes type in Enum.GetValues(typeof(UnlockableContentTypes)))
            {
                var unlockableContent = _unlockableContentFactory.BuildUnlockableContent(type);
                if (unlockableContent != null)
                {
                    unlockableContent.UnlockStateChanged += HandleUnlockStateChanged;
                    _unlockableContents.Add(unlockableContent);
                }
            }

            _saveManager.BeforeSavingToRepository += Save;
            _gameInitializator.UpdateGameStateFromRepository += Load;

            _celebrationsConfig.Loaded += HandleCelebrationsConfigLoaded;
            // Runs at construction so conditions are set from whatever items the config holds at
            // that moment.
            UpdateConfig();
        }

        private void Load(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Reset comes first so content missing from the save doesn't keep state from before
            // the load.
            foreach (IUnlockableContent content in _unlockableContents) content.Reset();

            var unlockableContentState = e.SomeObject.GetArray<UnlockableContent>("unlockable_content_state");
            foreach (UnlockableContent contentState in unlockableContentState)
            {
                // Saved entries are matched to live content by Id; entries with an unknown Id are
                // skipped.
                IUnlockableContent unlockableContent = _unlockableContents
                    .FirstOrDefault(t => t.Id == contentState.Id);

                if (unlockableContent != null)
                {
                    // Copying through a fresh repository into the live object keeps the instances
                    // whose UnlockStateChanged this manager subscribed to.
                    IDataRepository dataRepository = new DataRepository();
                    contentState.Serialize(dataRepository);
                    unlockableContent.DeSerialize(dataRepository);
                }
            }
        }

        private void Save(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("unlockable_content_state", _unlockableContents);
        }

        private void UpdateConfig()
        {
            foreach (var celebrationsConfigItem in _celebrationsConfig.Items)
            {
                // Config items with no matching content are ignored. A repeated EventId
                // initializes the same content again, with the later item's data.
                IUnlockableContent unlockableContent =
                    _unlockableContents.FirstOrDefault(c => c.Id == celebrationsConfigItem.EventId);
                if (unlockableContent != null)
                {
                    unlockableContent.InitWithConditions(_poolManager.Create<BaseChecksStorage>(
                        celebrationsConfigItem.EventId, celebrationsConfigItem.CheckData));
                }
            }
        }

        private void HandleCelebrationsConfigLoaded(object sender, EventArgs e)
        {
        }


        private void HandleUnlockStateChanged(object sender, ParamChangedEventArgs<bool> e)
        {
            // The sender must implement IUnlockableContent, or the cast throws; its Type is added
            // so listeners know which content changed.
            IUnlockableContent unlockableContent = (IUnlockableContent) sender;
            OnUnlockStateChanged(new UnlockableContentChangedEventArgs(e.PrevValue, e.NextValue, e.ParamChangedReason,
                unlockableContent.Type));
        }

        public event EventHandler<UnlockableContentChangedEventArgs> UnlockStateChanged;

        public bool IsUnlocked(UnlockableContentTypes type)
        {
            // Types with no content object report locked.
            IUnlockableContent unlockableContent = _unlockableContents.FirstOrDefault(t => t.Type == type);
            return unlockableContent != null && unlockableContent.IsUnlocked;
        }

        public void ForceUnlock(UnlockableContentTypes type)
        {
            // Does nothing for types with no content object.
            IUnlockableContent unlockableContent = _unlockableContents.FirstOrDefault(t => t.Type == type);
            if (unlockableContent != null)
                unlockableContent.ForceUnlock();
        }

        /// <summary>
        /// Takes no type: it rebuilds the checks storage of every content that has a matching
        /// config item.
        /// </summary>
        public void Unlock()
        {
            UpdateConfig();
        }

        protected virtual void OnUnlockStateChanged(UnlockableContentChangedEventArgs e)
        {
            EventHandler<UnlockableContentChangedEventArgs> handler = UnlockStateChanged;
            if (handler != null) handler(this, e);
        }
    }
}
