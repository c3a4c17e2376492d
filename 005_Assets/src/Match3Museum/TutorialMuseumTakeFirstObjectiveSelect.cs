/*
 * A museum tutorial step that waits for the objective window to open and then queues itself with
 * the tutorial manager. Once started, it highlights the first objective item with a square mask
 * and places the tutorial window at that item's do-task button. Start and Stop attach and detach
 * the window-open handler through the injected UI manager. Layout work runs in a coroutine after a
 * half-second delay. The step completes on a do-task event, and validation rejects any event
 * except do-task at index 0.
 */
namespace Match3Museum
{
    using Common;
    using System.Collections;
    using UnityEngine;

    public class TutorialMuseumTakeFirstObjectiveSelect : Tutorial
    {
        private readonly IMaskUIController _maskUIController;
        private readonly ICoroutine _coroutine;
        private readonly IPositionConverter _positionConverter;
        private readonly IPlayerWallet _playerWallet;
        private readonly IUIManager _uiManager;

        public TutorialMuseumTakeFirstObjectiveSelect(TutorialSteps tutorStep, TutorialStepData data,
            IMaskUIController maskUIController, IPlayerProgress playerData, IConfigs config,
            IUIManager uiManager, ICoroutine coroutine,
            IPositionConverter positionConverter, IPlayerWallet playerWallet)
        {
            TutorialSteps = tutorStep;
            _data = data;
            _maskUIController = maskUIController;
            _uiManager = uiManager;
            _coroutine = coroutine;
            _positionConverter = positionConverter;
            _playerWallet = playerWallet;
        }

        public override void Start()
        {
            base.Start();
            _uiManager.OpenWindowEvent += OnOpenWindow;
        }

        public override void Stop()
        {
            base.Stop();
            _uiManager.OpenWindowEvent -= OnOpenWindow;
        }

        public override void OnStart()
        {
              // The mask and window are set up inside the coroutine, so OnStart returns before
              // either is visible.
              _coroutine.StartCoroutine(WaitWindowWhenLayout());
        }

        public override void ValidateEventFromEventSource(object sender, EventArgsGeneric<EventSources, int, EventSourceData> e)
        {

            // Only the do-task source at index 0 passes. For example, do-task at index 1, or any
            // other source at index 0, is marked as failed.
            if (e.Object1 != EventSources.OBJECTIVE_WND_DOTASK || e.Object2 != 0)
            {
                e.Object3.reason = Reason.Fail;
            }
        }

        private IEnumerator WaitWindowWhenLayout()
        {
            // Element positions are read only after this delay, so they reflect the window as it
            // stands half a second after start.
            yield return new WaitForSeconds(0.5f);

            Vector3 point = _UIManager.GetPointElement(LogicAtomWindow.OBJECTIVE_WINDOW,
              EventSources.OBJECTIVE_WND_ITEM, 0);
            // The item's point is moved into the mask's world space before the mask shape is
            // placed there.
            Vector3 pointMask = _positionConverter.ConvertPositionFromWorldUIToUIMaskWorld(point);

            _UIManager.PreEventFromEventSourceWithParam += OnEventFromEventSource;
            _maskUIController.Show();

            IMaskShape shape = GetMaskShape(TypeOfShape.Square);
            // The area scale is truncated to whole numbers. For example, (180.7, 120.2) gives a
            // 180 by 120 square.
            shape.SetSize((int)_data.areaScale.x, (int)_data.areaScale.y);
            shape.SetPosition(pointMask);

            // The tutorial window is placed at the do-task button's point, not at the highlighted
            // item's point, and that point is not converted.
            point = _UIManager.GetPointElement(LogicAtomWindow.OBJECTIVE_WINDOW,
              EventSources.OBJECTIVE_WND_DOTASK, 0);

            ShowWindow(point);
        }

        private void OnEventFromEventSource(object sender, EventArgsGeneric<EventSources, int> e)
        {
            // A do-task event completes the step whatever its index: the handler unsubscribes,
            // hides the mask and calls OnDone.
            if (e.SomeFirstObject == EventSources.OBJECTIVE_WND_DOTASK)
            {
                _UIManager.PreEventFromEventSourceWithParam -= OnEventFromEventSource;
                _maskUIController.Hide();
                OnDone();

            }
        }

        private Vector2 GetBlockSize()
        {
            return new Vector2(250.0f, 250.0f);
        }

        private void OnOpenWindow(object sender, EventArgsGeneric<IWindow> e)
        {
            // Other window types are ignored and leave the step waiting. The objective window gets
            // BlockEscape set before the step is queued.
            if (e.SomeObject.TypeWindow == LogicAtomWindow.OBJECTIVE_WINDOW)
            {
                e.SomeObject.BlockEscape = true;
                _UIManager.OpenWindowEvent -= OnOpenWindow;
                _TutorialManager.AddCommand(this);
            }
        }

    }
}
