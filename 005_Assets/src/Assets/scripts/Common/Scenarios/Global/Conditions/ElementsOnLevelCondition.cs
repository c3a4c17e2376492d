/*
 * A scenario condition that is true while at least one board slot satisfies the given predicate.
 * It re-evaluates when the slot manager finishes initializing and whenever the field's last-moved
 * state changes. Handlers are attached before base.StartListen and detached after base.StopListen.
 */
using System;
using System.Linq;
using Common;
using Match3;

namespace Assets.scripts.Common.Scenarios.Global.Conditions {
    public class ElementsOnLevelCondition : ScenarioCondition {
        private readonly IFieldManager _fieldManager;
        private readonly ISlotsManager _slotsManager;
        private readonly Func<ISlot, bool> _condition;

        public ElementsOnLevelCondition(IFieldManager fieldManager, ISlotsManager slotsManager, Func<ISlot, bool> condition) {
            _fieldManager = fieldManager;
            _slotsManager = slotsManager;
            _condition = condition;
        }

        public override void StartListen() {
            _fieldManager.LastMovedStateChanged += HandleLastMovedStateChanged;
            _slotsManager.Initialized += HandleSlotManagerInitialized;
            base.StartListen();
        }

        private void HandleSlotManagerInitialized(object sender, EventArgs e) {
            CheckExecuteStatus();
        }

        private void HandleLastMovedStateChanged(object sender, EventArgsGeneric<bool> e) {
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            _fieldManager.LastMovedStateChanged -= HandleLastMovedStateChanged;
            _slotsManager.Initialized -= HandleSlotManagerInitialized;
        }

        protected override void CheckExecuteStatus() {
            // Any() stops at the first matching slot. When no slot matches, including on an empty
            // board, the condition is false.
            CanExecute = _slotsManager.GetAllSlots(_condition).Any();
        }
    }
}
