/*
 * Presents a bonus level's info holder as a level chain: level name, number, chain type and
 * activity are read live from the holder on each access. The holder's Changed event is relayed as
 * this adapter's own Changed event, and completing a level is passed to the event mechanics.
 * Dispose detaches the subscription made in the constructor.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;

namespace Match3Museum
{
    public class BonusLevelChainAdapter : ILevelChainAdapter, IDisposable
    {
        private readonly IBonusLevelInfoHolder _bonusLevelInfoHolder;
        private readonly IEventMechanics _eventMechanics;

        public BonusLevelChainAdapter(IBonusLevelInfoHolder bonusLevelInfoHolder, IEventMechanics eventMechanics)
        {
            _bonusLevelInfoHolder       = bonusLevelInfoHolder;
            // From here on, each holder change raises Changed on this adapter until Dispose is
            // called.
            _bonusLevelInfoHolder.Changed += HandleChanged;
            _eventMechanics             = eventMechanics;
            // Nothing else here sets the reward, so it stays an Unknown item with amount zero.
            NarrativeReward = new CurrencyItem(CurrencyItemType.Unknown, 0);
        }

        public event EventHandler Changed;

        private void HandleChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        public void Dispose()
        {
            _bonusLevelInfoHolder.Changed -= HandleChanged;
        }

        public int  Priority { get { return 2; } }
        public bool IsActive { get { return _bonusLevelInfoHolder.IsActive; } }

        /// <summary>
        /// Unlike DisplayedLevelString, this ignores the holder's visibility flag.
        /// </summary>
        public string FullLevelNumber { get { return LevelNumber.ToString(); } }

        public bool IsFirstPass { get { return true; } }

        public LevelChainType LevelChainType { get { return _bonusLevelInfoHolder.LevelChainType; } }

        public string LevelName { get { return _bonusLevelInfoHolder.LevelName; } }

        public int LevelNumber { get { return _bonusLevelInfoHolder.LevelNumber; } }

        public List<string> GetNextLevelsNames(int levelsCountToCache)
        {
            return null;
        }

        public IBonusLevelInfoHolder BonusLevelInfoHolder { get { return _bonusLevelInfoHolder; } }
        /// <summary>
        /// A hidden number gives an empty string; a visible level 7 gives "7".
        /// </summary>
        public string                DisplayedLevelString  { get { return !_bonusLevelInfoHolder.IsLevelNumberVisible ? string.Empty : _bonusLevelInfoHolder.LevelNumber.ToString(); } }
        public CurrencyItem          NarrativeReward       { get; private set; }

        public void ValidateLevelNumber()
        {
        }

        public void CompleteLevel(LevelChainType chainType, int level)
        {
            // Forwards the given chain type and level as passed, not this adapter's own
            // LevelChainType.
            _eventMechanics.CompleteLevel(chainType, level);
        }

        public string LevelChainTypeAnalyticsString
        {
            get { return LevelChainType.ToString(); }
        }

        protected virtual void OnChanged()
        {
            // Copying to a local first means a handler removed between the check and the call
            // cannot cause a null reference.
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
