/*
 * Tracks whether one piece of content, identified by type and id, is unlocked, and raises
 * UnlockStateChanged with the old and new values whenever the flag is set. Content unlocks through
 * ForceUnlock or once an attached condition storage reports IsPassed, and in both cases it stops
 * listening to its conditions. The flag and uid round-trip through a data repository; Type is not
 * serialized. Reset locks the content and also detaches the conditions, so InitWithConditions must
 * be called again before automatic unlocking can resume.
 */
using System;
using Match3Museum;
using UnityEngine;
using Zenject;

namespace Assets.scripts.Common.UnlockableContent
{
    public class UnlockableContent : IUnlockableContent, ISerializableToRepository
    {
        private bool _isInitialized;
        private IBaseChecksStorage _conditionsStorage;

        public event EventHandler<ParamChangedEventArgs<bool>> UnlockStateChanged;
        
        [Inject]
        public UnlockableContent(UnlockableContentTypes type, string id)
        {
            Type = type;
            Id = id;
        }
        
        public UnlockableContent()
        {
        }

        public void Serialize(IDataRepository o)
        {
            o.Put("is_unlocked", IsUnlocked);
            o.Put("uid", Id);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            var oldIsUnlocked = IsUnlocked;
            IsUnlocked = dic.Get("is_unlocked", false);
            Id = dic.Get("uid", string.Empty);
            // The event is raised on every load, so old and new values in it may be the same.
            OnUnlockStateChanged(new ParamChangedEventArgs<bool>(oldIsUnlocked, IsUnlocked, ParamChangedReason.Internal));
            return true;
        }
        
        public UnlockableContentTypes Type { get; private set; }
        public string Id { get; private set; }
        public bool IsUnlocked { get; private set; }

        public void ForceUnlock()
        {
            var oldIsUnlocked = IsUnlocked;
            IsUnlocked = true;
            UnsubscribeFromConditions();
            OnUnlockStateChanged(new ParamChangedEventArgs<bool>(oldIsUnlocked, IsUnlocked, ParamChangedReason.CoreFlow));
        }

        public void Reset()
        {
            var oldIsUnlocked = IsUnlocked;
            IsUnlocked = false;
            UnsubscribeFromConditions();
            OnUnlockStateChanged(new ParamChangedEventArgs<bool>(oldIsUnlocked, IsUnlocked, ParamChangedReason.Internal));
        }

        /// <summary>
        /// A second call detaches the previous storage before taking the new one. The new storage
        /// is checked at once, so conditions that have already passed unlock immediately.
        /// </summary>
        public void InitWithConditions(IBaseChecksStorage conditionsStorage)
        {
            _isInitialized = true;
            if (_conditionsStorage != null)
            {
                UnsubscribeFromConditions();
            }
            _conditionsStorage = conditionsStorage;
            _conditionsStorage.PassedStateChanged += HandleConditionChanged;
            _conditionsStorage.Subscribe();
            UpdateUnlockableState();
        }

        private void UpdateUnlockableState()
        {
            // This returns early before any InitWithConditions call. After an unlock the storage
            // is unsubscribed, so later condition changes no longer arrive here.
            if (!_isInitialized || !_conditionsStorage.IsPassed) return;
            var oldIsUnlocked = IsUnlocked;
            IsUnlocked = true;
            UnsubscribeFromConditions();
            OnUnlockStateChanged(new ParamChangedEventArgs<bool>(oldIsUnlocked, IsUnlocked, ParamChangedReason.CoreFlow));
        }

        private void UnsubscribeFromConditions()
        {
            if (_conditionsStorage != null)
            {
                _conditionsStorage.PassedStateChanged -= HandleConditionChanged;
                _conditionsStorage.Unsubscribe();
            }
        }

        private void HandleConditionChanged(object sender, EventArgs e)
        {
            UpdateUnlockableState();
        }

        protected virtual void OnUnlockStateChanged(ParamChangedEventArgs<bool> e)
        {
            var handler = UnlockStateChanged;
            handler?.Invoke(this, e);
        }
    }
}
