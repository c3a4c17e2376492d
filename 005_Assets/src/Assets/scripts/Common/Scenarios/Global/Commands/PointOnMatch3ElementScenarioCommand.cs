/*
 * Points a circular tutorial highlight at a match-3 board slot and closes the tutorial window when
 * the UI raises one specific event source. ExecuteInternal subscribes to the UI manager's
 * pre-event, and HandleCloseWindow unsubscribes, so the handler lives as long as the window. The
 * target is the first non-null slot that matches the condition, shifted by the step's area offset.
 * It is converted separately into UI world and mask world coordinates, with z flattened in each.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Commands {
    public class PointOnMatch3ElementScenarioCommand : PointOnElementScenarioCommand {
        private readonly Func<ISlot, bool> _condition;
        private readonly EventSources _source;
        private readonly ISlotsManager _slotsManager;
        private readonly TutorialStepData _tutorialStepData;

        public PointOnMatch3ElementScenarioCommand(IMaskUIController maskUiController, IUIManager uiManager, 
            IPositionConverter positionConverter, 
            TutorialStepData tutorialStepData, Func<ISlot, bool> condition, EventSources source, ISlotsManager slotsManager) :
            base(maskUiController, uiManager, positionConverter, tutorialStepData, TypeOfShape.Circle) {
            _condition = condition;
            _source = source;
            _slotsManager = slotsManager;
            _tutorialStepData = tutorialStepData;
        }
        
        protected override void ExecuteInternal() {
            base.ExecuteInternal();
            
            _uiManager.PreEventFromEventSourceWithParam += HandleEventFromEventSource;
        }

        protected override void AddParamsToTutorialWindow(Dictionary<TypeOfParam, object> prms) {
            base.AddParamsToTutorialWindow(prms);
            // Makes the tutorial window close when another window comes to the top.
            prms[TypeOfParam.IsCloseWhenTopWindowChanged] = true;
        }

        /// <summary>
        /// Board-space target. If no slot matches, it falls back to (20,0,20) before the offset.
        /// For example, with no match and areaOffset (1,0,-1), the result is (21,0,19).
        /// </summary>
        protected Vector3 PointGame {
            get {
                Vector3 point = new Vector3(20, 0, 20);
                // The predicate is applied by GetAllSlots, and null entries are skipped. The loop
                // stops at the first usable slot.
                foreach (var slot in _slotsManager.GetAllSlots(_condition)) {
                    if (slot != null) {
                        point = slot.Position;
                        break;
                    }
                }

                return point + _tutorialStepData.areaOffset;
            }
        }
        
        protected override Vector3 Point {
            get {
                Vector3 point = _positionConverter.ConvertPositionFromGameToUIWorld(PointGame);
                // Z is zeroed after conversion so the pointer sits on the UI plane regardless of
                // board depth.
                point.z = 0;
                return point;
            }
        }
        
        protected override Vector3 PointMask {
            get {
                var point = _positionConverter.ConvertPositionFromGameToUIMaskWorld(PointGame);
                point.z = 0;
                return point;
            }
        }

        private void HandleEventFromEventSource(object sender, EventArgsGeneric<EventSources, int> e) {
            // Only the configured source closes the window; events from any other source are
            // ignored.
            if (e.SomeFirstObject == _source) {
                CloseWindow();
            }
        }

        protected override void HandleCloseWindow(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e) {
            base.HandleCloseWindow(sender, e);
            // Detaches after the base close handling so the handler cannot fire for a window that
            // is already closed.
            _uiManager.PreEventFromEventSourceWithParam -= HandleEventFromEventSource;
        }
    }
}
