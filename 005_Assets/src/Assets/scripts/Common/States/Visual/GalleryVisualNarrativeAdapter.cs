/*
 * Shows and hides the gallery location by building a sequence of pooled commands and starting it.
 * Both Show and Hide set IsInProgress to true before their work and back to false after it, so
 * InProgressStateChanged marks the start and end of loading. Show raises Shown while still in
 * progress and then switches the music. Hide raises Hidden only after progress has been cleared.
 */
using Assets.scripts._ipml.Audio.Music;
using Assets.scripts.Common.Gallery.Visual;
using System;
using Common;

namespace Assets.scripts.Common.States.Visual
{
    public class GalleryVisualNarrativeAdapter : IVisualNarrativeAdapter, IActionWithProgress
    {
        /// <summary>
        /// Backing field for IsInProgress. Changes go only through the setter, so listeners hear
        /// each real change once.
        /// </summary>
        private bool _isInProgress;

        private readonly IPoolManager _poolManager;

	    private readonly IGalleryLocationController _galleryLocationController;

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
                // Setting the same value again raises nothing. For example, setting true and then
                // true gives one event.
                if (_isInProgress != value)
                {
                    _isInProgress = value;
                    OnInProgressStateChanged(new EventArgsGeneric<bool>(_isInProgress));
                }
            }
        }

        public GalleryVisualNarrativeAdapter(IPoolManager poolManager, IGalleryLocationController galleryLocationController)
        {
            _poolManager = poolManager;
            _galleryLocationController = galleryLocationController;
        }

        #region IVisualNarrativeAdapter

        public void Show()
        {
            // Commands run in the order they are added: progress on, load collections, show
            // location, Shown, progress off, then the main background music.
            var sequenceCommands = new ProcessingSequenceCommands();

	        Action showLoadingAction = () => IsInProgress = true;
	        sequenceCommands.AddCommand(_poolManager.Create< OneActionCommand>(showLoadingAction));

	        sequenceCommands.AddCommand(_poolManager.Create< LoadAppropriateCollectionsCommand>());

	        sequenceCommands.AddCommand(_poolManager.Create< ShowGalleryLocationCommand>());

	        // Shown is raised while IsInProgress is still true, before loading is marked as
	        // finished.
	        Action show = OnShown;
	        sequenceCommands.AddCommand(_poolManager.Create< OneActionCommand>(show));

	        Action hideLoadingAction = () => IsInProgress = false;
	        sequenceCommands.AddCommand(_poolManager.Create< OneActionCommand>(hideLoadingAction));

	        sequenceCommands.AddCommand(_poolManager.Create< SwitchMusicCommand>(BackgroundMusicTypes.Main));

            sequenceCommands.StartExecute();
        }

        public void Hide()
        {
            // Order: progress on, destroy the gallery visual, unload unused resources, progress
            // off, then Hidden. Hidden listeners therefore see IsInProgress already false.
            var sequenceCommands = new ProcessingSequenceCommands();

	        Action showLoadingAction = () => IsInProgress = true;
	        sequenceCommands.AddCommand(_poolManager.Create< OneActionCommand>(showLoadingAction));

	        Action destroy = () => _galleryLocationController.DestroyVisual();
	        sequenceCommands.AddCommand(_poolManager.Create< OneActionCommand>(destroy));

	        // Unloading comes after DestroyVisual, so the destroyed visual's assets count as
	        // unused by then.
	        sequenceCommands.AddCommand(_poolManager.Create< UnloadUnusedResourcesCommand>());

	        Action hideLoadingAction = () => IsInProgress = false;
	        sequenceCommands.AddCommand(_poolManager.Create< OneActionCommand>(hideLoadingAction));

	        Action hide = OnHidden;
	        sequenceCommands.AddCommand(_poolManager.Create< OneActionCommand>(hide));

	        sequenceCommands.StartExecute();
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

        protected virtual void OnInProgressStateChanged(EventArgsGeneric<bool> e)
        {
            EventHandler<EventArgsGeneric<bool>> handler = InProgressStateChanged;
            if (handler != null) handler(this, e);
        }
    }
}
