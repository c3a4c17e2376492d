using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Zenject;

namespace Match3Museum
{
    /// <summary>
    /// A tutorial step: Start and Stop listen for what queues it to the tutorial manager, which
    /// runs it through Do. The step shows the tutorial window with its data and is done when it
    /// calls OnDone or the window closes.
    /// </summary>
    public abstract class Tutorial : ITutorial
    {
        [Inject]
        protected IUIManager _UIManager;
        [Inject]
        protected ITutorialManager _TutorialManager;
        [Inject]
        private IMaskUIController _maskUIController;

        protected TutorialStepData _data;

        private readonly List<IMaskShape> _shapes = new List<IMaskShape>();
        private IWindow _window;

        public event EventHandler BeforeStart;
        public event EventHandler Done;

        public TutorialSteps TutorialSteps { get; protected set; }

        public bool Started { get; set; }

        public virtual void Start()
        {
            Started = true;
        }

        public virtual void Stop()
        {
            Started = false;
        }

        public void Do()
        {
            BeforeStart?.Invoke(this, EventArgs.Empty);
            OnStart();
        }

        public abstract void OnStart();

        public virtual bool Handle(TutorialHandler typehandler, object[] args)
        {
            return false;
        }

        public virtual void ValidateEventFromEventSource(object sender, EventArgsGeneric<EventSources, int, EventSourceData> e)
        {
        }

        protected IMaskShape GetMaskShape(TypeOfShape type)
        {
            var shape = _maskUIController.GetShape(type);
            _shapes.Add(shape);
            return shape;
        }

        protected void ShowWindow(Vector3 point)
        {
            var prms = new Dictionary<TypeOfParam, object>();
            prms[TypeOfParam.Object] = _data;
            prms[TypeOfParam.Position] = point;
            _window = _UIManager.CreateWindow(LogicAtomWindow.TUTORIAL_WINDOW, prms);
            _window.AfterCloseWindow += HandleCloseWindow;
        }

        /// <summary>
        /// Closes the step's window if it is still open and gives its mask shapes back.
        /// </summary>
        protected virtual void OnDone()
        {
            var window = _window;
            _window = null;
            if (window != null)
            {
                window.AfterCloseWindow -= HandleCloseWindow;
                window.Close();
            }
            foreach (var shape in _shapes)
            {
                _maskUIController.ReturnShape(shape);
            }
            _shapes.Clear();
            Done?.Invoke(this, EventArgs.Empty);
        }

        private void HandleCloseWindow(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            OnDone();
        }
    }
}
