/*
 * Base for tutorial steps that highlight a spot on screen. Execute shows the mask overlay, takes a
 * shape of the step's type sized to areaScale and placed at PointMask, then opens the tutorial
 * window with the step data and Point as the arrow position. When that window closes, every taken
 * shape goes back to the mask controller, the mask is hidden and Finish runs. Subclasses supply
 * Point and PointMask and may add window parameters or override ExecuteInternal and
 * HandleCloseWindow.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public abstract class PointOnElementScenarioCommand : AbstractBaseScenarioCommand
    {
        protected readonly IMaskUIController _maskUIController;
        protected readonly IUIManager _uiManager;
        protected readonly IPositionConverter _positionConverter;
        /// <summary>
        /// Holds every shape taken through GetMaskShape so that Free can return each one; it is
        /// cleared afterward so no shape is returned twice.
        /// </summary>
        protected List<IMaskShape> _shapes = new List<IMaskShape>();
        protected readonly TutorialStepData _stepData;
        /// <summary>
        /// Makes the close handler do cleanup and Finish once per ShowWindow, which resets it to
        /// false.
        /// </summary>
        protected bool _isDone;

        protected abstract Vector3 Point { get; }
        protected abstract Vector3 PointMask { get; }

        protected PointOnElementScenarioCommand(IMaskUIController maskUiController, IUIManager uiManager, IPositionConverter positionConverter, TutorialStepData tutorialStepData, TypeOfShape typeOfShape = TypeOfShape.Circle)
        {
            _maskUIController = maskUiController;
            _uiManager = uiManager;
            _positionConverter = positionConverter;
            _stepData = tutorialStepData;
        }

        protected IMaskShape GetMaskShape(TypeOfShape type)
        {
            IMaskShape shape = _maskUIController.GetShape(type);
            AddShape(shape);
            return shape;
        }

        private void Free()
        {
            FreeShapes();
            _maskUIController.Hide();
        }

        private void FreeShapes()
        {
            for (int i = 0; i < _shapes.Count; i++)
            {
                _maskUIController.ReturnShape(_shapes[i]);
            }
            _shapes.Clear();
        }

        private void AddShape(IMaskShape shape)
        {
            _shapes.Add(shape);
        }

        protected virtual void AddParamsToTutorialWindow(Dictionary<TypeOfParam, object> prms)
        {
        }

        protected void ShowWindow(Vector3 arrowPosition)
        {
            _isDone = false;
            var prms = new Dictionary<TypeOfParam, object>();
            prms[TypeOfParam.Object] = _stepData;
            prms[TypeOfParam.Position] = (Vector3) arrowPosition;
            // Subclasses add their entries after Object and Position are set, so they can
            // overwrite either key.
            AddParamsToTutorialWindow(prms);

            _uiManager.CreateWindow(LogicAtomWindow.TUTORIAL_WINDOW, prms)
                .AfterCloseWindow += HandleCloseWindow;
        }

        protected virtual void HandleCloseWindow(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            // Detaches from the window passed in the event so the handler does not stay attached
            // to it.
            if (e.SomeFirstObject != null)
                e.SomeFirstObject.AfterCloseWindow -= HandleCloseWindow;

            if (_isDone)
                return;
            _isDone = true;
            
            Free();
            Finish();
        }

        protected virtual void ExecuteInternal()
        {
            _maskUIController.Show();
            IMaskShape shape = GetMaskShape(_stepData.TypeOfShape);
            // The int casts truncate areaScale, e.g. 120.7 by 80.2 becomes a 120 by 80 shape.
            shape.SetSize((int)_stepData.areaScale.x, (int)_stepData.areaScale.y);
            shape.SetPosition(PointMask);
            ShowWindow(Point);
        }
        
        public override void Execute()
        {
            ExecuteInternal();
        }

        /// <summary>
        /// Closes the tutorial window with an Undefined result if the UI manager returns one;
        /// otherwise does nothing.
        /// </summary>
        protected void CloseWindow()
        {
            IWindow lastWindow = _uiManager.GetWindow(LogicAtomWindow.TUTORIAL_WINDOW);
            if (lastWindow != null)
                lastWindow.Close(LogicAtomWindowResult.Undefined);
        }
    }
}
