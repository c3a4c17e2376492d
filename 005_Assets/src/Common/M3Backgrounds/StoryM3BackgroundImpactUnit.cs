/*
 * Keeps at most one match-3 background announced while the narrative state is Story, and picks it
 * by the player's level from the story config. State changes and level changes both lead into
 * CheckBackground. CheckBackground retracts the previous background through the base class's
 * removed event and announces the new one through its added event. Nothing is checked at Init, so
 * the first background appears only after a change event. Dispose must run to drop both
 * subscriptions.
 */
using System;
using Assets.scripts.Common.States.Narrative;
using Match3Museum;

namespace Common.M3Backgrounds
{
    public class StoryM3BackgroundImpactUnit : BaseM3BackgroundImpactUnit
    {
        private readonly INarrativeStatesModel _stateModel;
        private readonly IStoryM3BackgroundImpactConfig _config;
        private readonly IPlayerProgress _playerProgress;

        /// <summary>
        /// Null when no background is announced; otherwise it is the background whose removal will
        /// be raised next.
        /// </summary>
        private M3Background? _currentBackground;

        public StoryM3BackgroundImpactUnit(INarrativeStatesModel stateModel, IStoryM3BackgroundImpactConfig config, IPlayerProgress playerProgress)
        {
            _stateModel = stateModel;
            _config = config;
            _playerProgress = playerProgress; 
        }

        public override void Init()
        {
            base.Init();
            
            _stateModel.Changed += HandleStateModelChanged;
            _playerProgress.LevelChanged += HandleLevelChanged;
        }

        /// <summary>
        /// LevelChanged brings plain EventArgs, so the new level is read back from _playerProgress
        /// inside CheckBackground.
        /// </summary>
        private void HandleLevelChanged(object sender, EventArgs e)
        {
            CheckBackground();
        }

        private void HandleStateModelChanged(object sender, EventArgsGeneric<NarrativeStateTypes> e)
        {
            CheckBackground();
        }

        private void CheckBackground()
        {
            if (_stateModel.CurrentType != NarrativeStateTypes.Story)
            {
                if (_currentBackground != null)
                {
                    OnBackgroundRemoved(new EventArgsGeneric<M3Background>(_currentBackground.Value));
                    _currentBackground = null;
                }

                return;
            }

            // The lookup is for the level after the current one: with PlayerLevel 4, the config is
            // asked for the id of level 5.
            var currentBackgroundId = _config.GetBackgroundId(_playerProgress.PlayerLevel+1);
            if (_currentBackground != null)
            {
                // An unchanged id raises nothing, so repeated level or state events cause no
                // remove-and-add pair.
                if (_currentBackground.Value.Id == currentBackgroundId)
                    return;
            }

            if (_currentBackground != null)
            {
                OnBackgroundRemoved(new EventArgsGeneric<M3Background>(_currentBackground.Value));
                _currentBackground = null;
            }

            // A null or empty id from the config leaves no background announced after any earlier
            // one is removed.
            if (!String.IsNullOrEmpty(currentBackgroundId))
            {
                _currentBackground = new M3Background(currentBackgroundId, (int) M3OrderTypes.Story);
                OnBackgroundAdded(new EventArgsGeneric<M3Background>(_currentBackground.Value));
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            
            _stateModel.Changed -= HandleStateModelChanged;
            _playerProgress.LevelChanged -= HandleLevelChanged;
        }
    }
}
