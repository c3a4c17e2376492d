/*
 * Shows and hides the story location map through pooled command sequences, and passes on the map's
 * own loading state and progress as this adapter's events. The constructor subscribes to the map,
 * so IsInProgress follows the map's InProgressStateChanged and ProgressChanged is forwarded
 * unchanged. Show only runs ShowStoryLocationCommand and then raises Shown. Hide marks progress,
 * removes queued visual scenarios and closes popups, destroys the map, unloads resources, clears
 * progress and raises Hidden.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.States.Visual
{
    public class StoryVisualNarrativeAdapter : IVisualNarrativeAdapter, IActionWithProgress
    {
        /// <summary>
        /// Set both by the map's events and by Hide, through the same setter, which ignores
        /// repeated values.
        /// </summary>
        private bool _isInProgress;

        private readonly IUIManager _uiManager;

        private readonly ILocationMap _locationMap;

        private readonly IPoolManager _poolManager;

        private readonly IScenariosQueue _scenariosQueue;

        #region Events

        public event EventHandler Shown;

        public event EventHandler Hidden;

        public event EventHandler<EventArgsGeneric<bool>> InProgressStateChanged;

        public event EventHandler<EventArgsGeneric<float>> ProgressChanged;

        #endregion

        public bool IsInProgress
        {
            get { return _isInProgress; }
            private set
            {
                if (_isInProgress != value)
                {
                    _isInProgress = value;
                    OnInProgressStateChanged(new EventArgsGeneric<bool>(_isInProgress));
                }
            }
        }

        public StoryVisualNarrativeAdapter(IUIManager uiManager, ILocationMap locationMap,
            IPoolManager poolManager, IScenariosQueue scenariosQueue)
        {
            _uiManager = uiManager;
            _locationMap = locationMap;
            _poolManager = poolManager;
            _scenariosQueue = scenariosQueue;

            // These subscriptions are made once for each adapter, so every Show after the first
            // still forwards the map's loading state.
            _locationMap.InProgressStateChanged += HandleLocationMapInProgressStateChanged;
            _locationMap.ProgressChanged += HandleLocationMapProgress;
        }

        #region IVisualNarrativeAdapter

        public void Show()
        {
            var sequenceCommands = new ProcessingSequenceCommands();

            // Unlike Hide, Show sets no progress itself. IsInProgress changes here only if the map
            // raises InProgressStateChanged.
            sequenceCommands.AddCommand(_poolManager.Create<ShowStoryLocationCommand>());

            Action show = OnShown;
            sequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(show));

            sequenceCommands.StartExecute();
        }

        private void HandleLocationMapInProgressStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            // If Hide has already set true and the map also reports true, the setter raises only
            // one event.
            IsInProgress = e.SomeObject;
        }

        protected virtual void OnInProgressStateChanged(EventArgsGeneric<bool> e)
        {
            EventHandler<EventArgsGeneric<bool>> handler = InProgressStateChanged;
            if (handler != null) handler(this, e);
        }

        private void HandleLocationMapProgress(object sender, EventArgsGeneric<float> e)
        {
            // The map's progress value is passed on as it is, with this adapter as the sender.
            OnProgressChanged(e);
        }

        protected virtual void OnProgressChanged(EventArgsGeneric<float> e)
        {
            EventHandler<EventArgsGeneric<float>> handler = ProgressChanged;
            if (handler != null) handler(this, e);
        }

        public void Hide()
        {
            var sequenceCommands = new ProcessingSequenceCommands();

            // Progress is turned on first, so listeners see loading before any window closes.
            Action showLoadingAction = () => IsInProgress = true;
            sequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(showLoadingAction));

            // Popups are closed before the map is destroyed.
            Action closePopups = CloseAllUnusedPopups;
            sequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(closePopups));

            Action destroy = () => _locationMap.Destroy();
            sequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(destroy));

            sequenceCommands.AddCommand(_poolManager.Create<UnloadUnusedResourcesCommand>());

            Action hideLoadingAction = () => IsInProgress = false;
            sequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(hideLoadingAction));

            // Hidden is raised last, after IsInProgress is already false.
            Action hide = OnHidden;
            sequenceCommands.AddCommand(_poolManager.Create<OneActionCommand>(hide));

            sequenceCommands.StartExecute();
        }

        private void CloseAllUnusedPopups()
        {
            // Queued visual scenarios are removed before the windows close.
            _scenariosQueue.RemoveScenariosOfType(ScenarioType.Visual);

            // Each window is closed by its own call. A window not named in this list stays open.
            _uiManager.CloseWindow(LogicAtomWindow.ADD_STARS_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.ADD_SNOWFLAKES_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.OBJECTIVE_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.SETTINGS_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.BUY_LIFE_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.WHEEL_OF_FORTUNE);
            _uiManager.CloseWindow(LogicAtomWindow.WHEEL_OF_FORTUNE_REWARDS_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.MAX_LIVES_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.LETTERS_LIST_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.BUY_MONEY_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.STAR_ANOUNCE_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.UPGRADE_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.EXIT_WINDOW);
            _uiManager.CloseWindow(LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW);
        }

        #endregion

        protected virtual void OnShown()
        {
            EventHandler handler = Shown;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnHidden()
        {
            EventHandler handler = Hidden;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
