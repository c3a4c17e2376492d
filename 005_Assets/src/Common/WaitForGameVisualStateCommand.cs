/*
 * Waits until the narrative states controller is no longer in progress, then completes. While
 * waiting, it passes the controller's progress values to an optional callback and to its own
 * ProgressChanged event. Do finishes at once if nothing is in progress; otherwise it subscribes to
 * both controller events, and the in-progress handler removes both before calling OnDone.
 */
using System;
using Assets.scripts.Common.States.Narrative;

namespace Common {
    public class WaitForGameVisualStateCommand : Command, IProgress {
        readonly INarrativeStatesController _narrativeStatesController;
        /// <summary>
        /// When null, progress is reported only through the ProgressChanged event.
        /// </summary>
        readonly Action<float> _progressCallback=null;

        public event EventHandler<EventArgsGeneric<string>> TextProgressChanged;
        public event EventHandler<EventArgsGeneric<float, bool>> ProgressChanged;
        public event EventHandler ProgressEnded;

        public WaitForGameVisualStateCommand(Assets.scripts.Common.States.Narrative.INarrativeStatesController narrativeStatesController, Action<float> progressCallback = null) {
            _narrativeStatesController = narrativeStatesController;
            _progressCallback = progressCallback;
        }

        public override void Do() {
            if(!_narrativeStatesController.IsInProgress) {
                OnDone();
                return;
            }
            _narrativeStatesController.InProgressStateChanged += HandleInProgressStateChanged;
            _narrativeStatesController.ProgressChanged += HandleProgressChanged;
        }
        /// <summary>
        /// The callback gets only the value, while listeners also get the force flag unchanged.
        /// </summary>
        public void SetProgress(float progress, bool force = false) {
            _progressCallback?.Invoke(progress);
            OnProgressChanged(new EventArgsGeneric<float, bool>(progress, force));
        }
        public void EndProgress() {
            OnProgressEnded();
        }
        void HandleProgressChanged(object sender, EventArgsGeneric<float> e) {
            // Progress coming from the controller is never forced.
            SetProgress(e.SomeObject, false);
        }
        void HandleInProgressStateChanged(object sender, EventArgsGeneric<bool> e) {
            // The check reads the controller's property rather than the event argument, so a
            // notification that arrives while it is still in progress is ignored.
            if(!_narrativeStatesController.IsInProgress) {
                _narrativeStatesController.InProgressStateChanged-= HandleInProgressStateChanged;
                _narrativeStatesController.ProgressChanged-= HandleProgressChanged;
                OnDone();
            }
        }
        protected virtual void OnProgressChanged(EventArgsGeneric<float, bool> e) {
            // Copying the delegate into a local means a handler removed between the null check and
            // the call cannot cause a null reference.
            EventHandler<EventArgsGeneric<float, bool>> handler = ProgressChanged;
            if(handler != null) {
                handler(this, e);
            }
        }
        protected virtual void OnProgressEnded() {
            EventHandler handler = ProgressEnded;
            if(handler != null) {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
