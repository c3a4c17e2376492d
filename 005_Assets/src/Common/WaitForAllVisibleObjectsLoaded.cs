/*
 * Finishes a command once the interactives loader reports its necessary objects as loaded. If they
 * already are, it completes at once; otherwise it subscribes to the loader's state-change event
 * and waits for a true value.
 */
using Common.InteractiveObjects;

namespace Common {
    public class WaitForAllVisibleObjectsLoaded : Command {
        readonly IInteractivesLoaderManager _interactivesLoaderManager;
        public WaitForAllVisibleObjectsLoaded(IInteractivesLoaderManager interactivesLoaderManager) {
            _interactivesLoaderManager = interactivesLoaderManager;
        }

        public override void Do() {
            if(_interactivesLoaderManager.IsNecessaryObjectsLoaded) {
                OnDone();
                return;
            }
            _interactivesLoaderManager.NecessaryObjectsLoadedStateChanged += HandleNecessaryObjectsLoadedStatusChanged;
        }

        void HandleNecessaryObjectsLoadedStatusChanged(object sender, EventArgsGeneric<bool> e) {
            if(e.SomeObject) {
                // The handler is removed before OnDone so later state changes cannot finish the
                // command a second time; false notifications leave it waiting.
                _interactivesLoaderManager.NecessaryObjectsLoadedStateChanged -= HandleNecessaryObjectsLoadedStatusChanged;
                OnDone();
            }
        }
    }
}
