/*
 * Holds the player's level, random level, chapter and notification flag. It writes them into a
 * nested player_progress repository when the save manager collects data, and reads them back when
 * the game state is loaded from the repository. Setting the player level raises events before and
 * after the change, then saves; the other setters only raise their own event or nothing. Current
 * tasks per story chain live in memory only. The location comes from the story locations model and
 * the executing block from the flowchart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts._api.LocationMap;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The player's story progress, saved under player_progress.
    /// </summary>
    public class PlayerProgress : IPlayerProgress
    {
        private readonly IStoryLocationsModel _storyLocationsModel;
        private readonly ISaveManager _saveManager;
        private readonly Fungus.IFlowchart _flowchart;
        /// <summary>
        /// One objective type per chain; setting a chain again replaces it. HandleSave does not
        /// write these.
        /// </summary>
        private readonly Dictionary<StoryChainType, string> _currentTasks = new Dictionary<StoryChainType, string>();
        private int _playerLevel;
        private int _playerRandomLevel;
        private bool _isNotificationsEnabled;

        public PlayerProgress(IStoryLocationsModel storyLocationsModel, ISaveManager saveManager, IGameInitializator gameInitializator,
            Fungus.IFlowchart flowchart)
        {
            _storyLocationsModel = storyLocationsModel;
            _flowchart = flowchart;
            _saveManager = saveManager;
            saveManager.BeforeSavingToRepository += HandleSave;
            gameInitializator.UpdateGameStateFromRepository += HandleLoad;
        }

        public event EventHandler AudioSettingsChanged;

        public event EventHandler BeforeLevelChanged;

        public event EventHandler LevelChanged;

        public event EventHandler RandomLevelChanged;

        public event EventHandler CurrentTaskChanged;

        public event EventHandler<EventArgsGeneric<bool>> NotificationsStatusChanged;

        public int PlayerLevel
        {
            get { return _playerLevel; }
            set
            {
                // BeforeLevelChanged handlers still read the old PlayerLevel and LevelChanged
                // handlers the new one. Both fire even when the value does not change.
                BeforeLevelChanged?.Invoke(this, EventArgs.Empty);
                _playerLevel = value;
                LevelChanged?.Invoke(this, EventArgs.Empty);
                // Each set starts a full save, which runs HandleSave along with every other
                // subscriber.
                _saveManager.Save();
            }
        }

        public int PlayerRandomLevel
        {
            get { return _playerRandomLevel; }
            set
            {
                // Unlike PlayerLevel, this set does not save; the value is only written by the
                // next save.
                _playerRandomLevel = value;
                RandomLevelChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsPlayerRandomLevelGenerationNeeded { get; set; }

        /// <summary>
        /// Only HandleLoad changes the chapter in this class.
        /// </summary>
        public int Chapter { get; private set; }

        /// <summary>
        /// This class neither sets nor saves it, so it reads true.
        /// </summary>
        public bool IsEnabledMusic { get; private set; } = true;

        public bool IsNotificationsEnabled
        {
            get { return _isNotificationsEnabled; }
            set
            {
                _isNotificationsEnabled = value;
                // Raised on every set, even with an unchanged value; HandleLoad writes the field
                // directly and raises nothing.
                NotificationsStatusChanged?.Invoke(this, new EventArgsGeneric<bool>(value));
            }
        }

        public MapNames CurrentLocation => _storyLocationsModel.CurrentLocation;

        /// <summary>
        /// The story's saved block, where the flowchart's initialization block stands (a chapter
        /// restart moves it).
        /// </summary>
        public ExecutingBlockInfo CurrentExecutingBlocks
        {
            get
            {
                // Only the first initialization block of the main chain counts; with none, the
                // block is an empty name with index 0.
                var block = _flowchart.GetInitializationBlocksInfo(StoryChainType.Main).FirstOrDefault();
                return block != null ? new ExecutingBlockInfo(block.BlockName, block.Index) : new ExecutingBlockInfo(string.Empty, 0);
            }
        }

        public void SetCurrentTask(string objectiveType, StoryChainType chainType)
        {
            _currentTasks[chainType] = objectiveType;
            CurrentTaskChanged?.Invoke(this, EventArgs.Empty);
        }

        public string GetCurrentTask(StoryChainType chainType)
        {
            string task;
            // A chain with no task gives null.
            return _currentTasks.TryGetValue(chainType, out task) ? task : null;
        }

        private void HandleSave(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The fields go into their own repository, so their keys sit under player_progress and
            // not at the root.
            var data = new DataRepository();
            data.Put("level", _playerLevel);
            data.Put("random_level", _playerRandomLevel);
            data.Put("random_level_generation_needed", IsPlayerRandomLevelGenerationNeeded);
            data.Put("chapter", Chapter);
            data.Put("notifications_enabled", _isNotificationsEnabled);
            e.SomeObject.Put("player_progress", data);
        }

        private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var data = e.SomeObject.GetNestedRepository("player_progress");
            // Missing keys give 0 or false. Loading writes the fields directly, so no change
            // events fire and no save starts.
            _playerLevel = data.Get("level", 0);
            _playerRandomLevel = data.Get("random_level", 0);
            IsPlayerRandomLevelGenerationNeeded = data.Get("random_level_generation_needed", false);
            Chapter = data.Get("chapter", 0);
            _isNotificationsEnabled = data.Get("notifications_enabled", false);
        }
    }
}
