/*
 * Scenario condition that can execute while at least one of the given interactive objects is
 * shown. Between StartListen and StopListen it listens to visibility changes from the interactive
 * object manager. It re-checks only when the object that changed is one of its names.
 */
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class InteractiveObjectShownCondition : ScenarioCondition
    {
        private readonly IInteractiveObjectManager _interactiveObjectManager;
        private readonly InteractiveObjectsNames[] _names;

        public InteractiveObjectShownCondition(IInteractiveObjectManager interactiveObjectManager, InteractiveObjectsNames[] names)
        {
            _interactiveObjectManager = interactiveObjectManager;
            _names = names;
            
        }
        
        public override void StartListen()
        {
            _interactiveObjectManager.InteractiveVisibleChanged += HandleInteractiveVisibleStateChanged;
            base.StartListen();
        }

        private void HandleInteractiveVisibleStateChanged(object sender, EventArgsGeneric<InteractiveObjectsNames, bool> e)
        {
            // Changes for unlisted objects are skipped, and with a null list no event triggers a
            // re-check.
            if (_names != null && _names.Contains(e.SomeFirstObject))
            {
                CheckExecuteStatus();
            }
        }

        public override void StopListen()
        {
            base.StopListen();
            _interactiveObjectManager.InteractiveVisibleChanged -= HandleInteractiveVisibleStateChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // A null list counts as satisfied straight away, while an empty array makes Any false,
            // so the condition never passes.
            CanExecute = _names == null || _names.Any(n =>
            {
                return _interactiveObjectManager.IsInteractiveObjectShown(n);
            });
        }
    }
}
