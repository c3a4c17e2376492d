/*
 * Switches and shows the visual adapter for the current narrative state type, using one pooled
 * adapter each for Unknown, Gallery and Story. Initialize picks the adapter for the model's type
 * and subscribes to model changes, and ShowVisual and HideVisual drive the current adapter and
 * report through VisualShown and VisualHidden. On a type change a command sequence loads the new
 * adapter, hides the visual if it was shown, swaps the current adapter, shows it again if needed
 * and releases the loading adapter. IsInProgress combines the current adapter's busy flag with a
 * running switch.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.States.Visual;
using Common;
using WelriNex;

namespace Assets.scripts.Common.States.Narrative
{
    public class NarrativeStatesController : INarrativeStatesController, IActionWithProgress
    {
        private readonly INarrativeStatesModel _statesModel;
        private readonly IQuavinorLogger _logger;
        private readonly IPoolManager _poolManager;
        private readonly Dictionary<NarrativeStateTypes, IVisualNarrativeAdapter> _visualAdapters;

        /// <summary>
        /// _currentAdapter is the one that ShowVisual and HideVisual act on. _loadingAdapter is
        /// non-null only while a state switch runs, and it keeps the controller busy for that time.
        /// </summary>
        private IVisualNarrativeAdapter _currentAdapter;
        private IVisualNarrativeAdapter _loadingAdapter;

        public NarrativeStatesController(INarrativeStatesModel statesModel, IQuavinorLogger logger, IPoolManager poolManager)
        {
            _statesModel = statesModel;
            _logger = logger;
            _poolManager = poolManager;
            _visualAdapters = new Dictionary<NarrativeStateTypes, IVisualNarrativeAdapter>
            {
                {
                    NarrativeStateTypes.Unknown,
                    poolManager.Create<StubVisualNarrativeAdapter>()
                },
                {
                    NarrativeStateTypes.Gallery,
                    poolManager.Create<GalleryVisualNarrativeAdapter>()
                },
                {
                    NarrativeStateTypes.Story,
                    poolManager.Create<StoryVisualNarrativeAdapter>()
                }
            };
        }

        #region Implementation of INarrativeStatesController

        public event EventHandler VisualShown;
        public event EventHandler VisualHidden;

        #endregion

        #region Implementation of IActionWithProgress

        public event EventHandler<EventArgsGeneric<bool>> InProgressStateChanged;
        public event EventHandler<EventArgsGeneric<float>> ProgressChanged;
        private bool _isInProgress;

        public bool IsInProgress
        {
            get { return _isInProgress; }
            // The setter raises InProgressStateChanged only on a real change, so recomputing with
            // the same result stays silent.
            private set
            {
                if (_isInProgress != value)
                {
                    _isInProgress = value;
                    OnBusyStateChanged(new EventArgsGeneric<bool>(_isInProgress));
                }
            }
        }

        #endregion

        #region Implementation of INarrativeStatesController

        public bool VisibleState { get; private set; }

        public void Initialize()
        {
            // Initialize must run before ShowVisual or HideVisual, or _currentAdapter is still
            // null; an unmapped type also leaves it null after an error is logged.
            _currentAdapter = GetVisualAdapter(_statesModel.CurrentType);
            _statesModel.Changed += HandleVisualStateChanged;
        }

        public void ShowVisual()
        {
            // When the visual is already shown, VisualShown is raised at once without calling the
            // adapter, so callers waiting on it get the event either way.
            if (VisibleState)
            {
                OnVisualShown();
                return;
            }
            // The progress handlers stay attached while the adapter is visible and are removed in
            // HandleAdapterHidden. Shown is a one-shot subscription that its own handler removes.
            _currentAdapter.InProgressStateChanged += HandleVisualAdapterInProgressStateChanged;
            _currentAdapter.ProgressChanged += HandleVisualAdapterProgressChanged;
            _currentAdapter.Shown += HandleAdapterShown;
            _currentAdapter.Show();            
        }

        private void HandleAdapterShown(object sender, EventArgs e)
        {
            _currentAdapter.Shown -= HandleAdapterShown;
            VisibleState = true;
            OnVisualShown();
        }

        public void HideVisual()
        {
            if (!VisibleState)
            {
                OnVisualHidden();
                return;
            }
            _currentAdapter.Hidden += HandleAdapterHidden;
            _currentAdapter.Hide();            
        }

        private void HandleAdapterHidden(object sender, EventArgs e)
        {
            _currentAdapter.Hidden -= HandleAdapterHidden;
            _currentAdapter.InProgressStateChanged -= HandleVisualAdapterInProgressStateChanged;
            _currentAdapter.ProgressChanged -= HandleVisualAdapterProgressChanged;
            VisibleState = false;
            OnVisualHidden();
        }

        #endregion

        private void HandleVisualStateChanged(object sender, EventArgsGeneric<NarrativeStateTypes> e)
        {
            // Visibility is captured before queuing, so the hide and show steps are added only if
            // the visual was shown when the type changed.
            var isVisible = VisibleState;
            var commands = new ProcessingSequenceCommands();
            commands.AddCommand(_poolManager.Create<OneActionCommand>(new Action(() =>
            {
                // The adapter is looked up when this step runs, using the model's type at that
                // moment. Setting _loadingAdapter marks the controller busy for the whole switch.
                _loadingAdapter = GetVisualAdapter(_statesModel.CurrentType);
                _loadingAdapter.InProgressStateChanged += HandleVisualAdapterInProgressStateChanged;
                UpdateInProgressStateInternal();
            })));
            if (isVisible)
            {
                commands.AddCommand(_poolManager.Create<HideNarrativeVisualCommand>());
            }
            commands.AddCommand(_poolManager.Create<OneActionCommand>(new Action(() =>
            {
                // In the order the commands are added, the current adapter is replaced after the
                // hide step and before the show step.
                _currentAdapter = GetVisualAdapter(_statesModel.CurrentType);
            })));

            if (isVisible)
            {
                commands.AddCommand(_poolManager.Create<ShowNarrativeVisualCommand>());
            }
            commands.AddCommand(_poolManager.Create<OneActionCommand>(new Action(() =>
            {
                // Clearing the loading adapter ends the switch's share of the busy state, so
                // IsInProgress then depends only on the current adapter.
                _loadingAdapter.InProgressStateChanged -= HandleVisualAdapterInProgressStateChanged;
                _loadingAdapter = null;
                UpdateInProgressStateInternal();
            })));
            commands.StartExecute();
        }

        private IVisualNarrativeAdapter GetVisualAdapter(NarrativeStateTypes newState)
        {
            // An unmapped state logs an error and returns null instead of throwing.
            if (!_visualAdapters.ContainsKey(newState))
            {
                _logger.LogMessage(string.Format("Can not find visual adapter for state {0}", newState), LoggerLevel.Error, LoggerChannel.Game);
                return null;
            }
            return _visualAdapters[newState];
        }

        private void HandleVisualAdapterInProgressStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            UpdateInProgressStateInternal();
        }

        private void UpdateInProgressStateInternal()
        {
            // && binds tighter than ||, so the controller is busy if the current adapter reports
            // progress or if a switch is loading. For example, an idle current adapter with a
            // loading adapter set gives true, and with both cleared gives false.
            IsInProgress = _currentAdapter != null && _currentAdapter.IsInProgress ||
                           _loadingAdapter != null;
        }

        private void HandleVisualAdapterProgressChanged(object sender, EventArgsGeneric<float> e)
        {
            OnProgressChanged(e);
        }

        protected virtual void OnBusyStateChanged(EventArgsGeneric<bool> e)
        {
            EventHandler<EventArgsGeneric<bool>> handler = InProgressStateChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnProgressChanged(EventArgsGeneric<float> e)
        {
            EventHandler<EventArgsGeneric<float>> handler = ProgressChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnVisualShown()
        {
            EventHandler handler = VisualShown;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnVisualHidden()
        {
            EventHandler handler = VisualHidden;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
