/*
 * Marks the condition executable only while the gallery workers manager is not busy. StartListen
 * subscribes to busy-state changes and evaluates at once, and StopListen detaches.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Workers;
using Common;

namespace Match3Museum {
    public class NoGalleryWorkersInProgressCondition : ScenarioCondition {
        private readonly IGalleryWorkersManager _galleryWorkersManager;

        public NoGalleryWorkersInProgressCondition(IGalleryWorkersManager galleryWorkersManager) {
            _galleryWorkersManager = galleryWorkersManager;
        }

        public override void StartListen() {
            base.StartListen();
            _galleryWorkersManager.BusyStateChanged += HandleBusyStateChanged;
            // Needed because the manager may already be idle when listening begins.
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            _galleryWorkersManager.BusyStateChanged -= HandleBusyStateChanged;
        }

        private void HandleBusyStateChanged(object sender, EventArgsGeneric<bool> e) {
            // The event's bool payload is ignored, and the state is read back from IsBusy.
            CheckExecuteStatus();
        }

        protected override void CheckExecuteStatus() {
            CanExecute = !_galleryWorkersManager.IsBusy;
        }
    }
}
