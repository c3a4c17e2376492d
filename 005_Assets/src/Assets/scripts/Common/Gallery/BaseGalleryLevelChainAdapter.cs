/*
 * Base for gallery level chains. Subclasses supply the chain type, level numbers, names and active
 * state. This class turns three player-data and floor events into one parameterless Changed event.
 * The constructor makes the subscriptions and Dispose must undo them; until it does, the player
 * data and floor holder keep a reference to the adapter and keep calling it. LevelName is derived
 * from LevelNumber through GetLevelName.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Gallery
{
    /// <summary>
    /// A gallery chain over one floor's player data: it reports a change whenever the floor's
    /// levels or the current floor change. Gallery chains come before the story's (priority 3).
    /// </summary>
    public abstract class BaseGalleryLevelChainAdapter : IGalleryLevelChainAdapter
    {
        protected readonly IGalleryFloorLevelsPlayerData _playerData;
        protected readonly IGalleryFloorHolder _floorHolder;
        /// <summary>
        /// Returned unchanged as LevelChainTypeAnalyticsString.
        /// </summary>
        private readonly string _levelChainTypeString;

        protected BaseGalleryLevelChainAdapter(IGalleryFloorLevelsPlayerData playerData, IGalleryFloorHolder floorHolder,
            string levelChainTypeString)
        {
            _playerData = playerData;
            _floorHolder = floorHolder;
            _levelChainTypeString = levelChainTypeString;
            // All three events share HandleChanged, which drops their int payload.
            _playerData.PlayerLevelChanged += HandleChanged;
            _playerData.PlayerRandomLevelChanged += HandleChanged;
            _floorHolder.CurrentFloorChanged += HandleChanged;
        }

        public event EventHandler Changed;

        public virtual int Priority { get { return 3; } }
        public abstract bool IsActive { get; }
        public abstract LevelChainType LevelChainType { get; }
        public string LevelName { get { return GetLevelName(LevelNumber); } }
        public abstract int LevelNumber { get; }
        public abstract string FullLevelNumber { get; }
        public abstract bool IsFirstPass { get; }
        /// <summary>
        /// Gallery chains carry no bonus level info, so callers always get null here.
        /// </summary>
        public IBonusLevelInfoHolder BonusLevelInfoHolder { get { return null; } }
        public abstract string DisplayedLevelString { get; }
        /// <summary>
        /// Stays null until a subclass sets it.
        /// </summary>
        public CurrencyItem NarrativeReward { get; protected set; }
        public string LevelChainTypeAnalyticsString { get { return _levelChainTypeString; } }

        public abstract List<string> GetNextLevelsNames(int levelsCountToCache);

        public abstract void ValidateLevelNumber();

        protected abstract string GetLevelName(int number);

        /// <summary>
        /// Does nothing by default; subclasses may override it.
        /// </summary>
        public virtual void CompleteLevel(LevelChainType chainType, int level)
        {
        }

        private void HandleChanged(object sender, EventArgsGeneric<int> e)
        {
            OnChanged();
        }

        /// <summary>
        /// Overrides can add work but must call base, or Changed is never raised.
        /// </summary>
        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unhooks exactly the three handlers added in the constructor; subscribers to Changed are
        /// not cleared.
        /// </summary>
        public void Dispose()
        {
            _playerData.PlayerLevelChanged -= HandleChanged;
            _playerData.PlayerRandomLevelChanged -= HandleChanged;
            _floorHolder.CurrentFloorChanged -= HandleChanged;
        }
    }
}
