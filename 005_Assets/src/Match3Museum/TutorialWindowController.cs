using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The tutorial step's window: the step's text and its arrow at the point the step passes; its
    /// close button closes it, and so does a tap when the step allows it.
    /// </summary>
    public class TutorialWindowController : Window
    {
        private TutorialStepData _data;

        public TutorialWindowController(LogicAtomWindow windowType) : base(windowType)
        {
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
            _data = (TutorialStepData)args[TypeOfParam.Object];
            var view = CreateView<TutorialWindow>(binder, _data.PrefabOverride ?? "TutorialWindow", GUILayer.TopWindows);
            view.SetText(localizationManager.GetValue(_data.stepText, _data.stepTextParams.ToArray()), _data.tutorPanelPos);
            view.SetArrow(_data.useArrow, (Vector3)args[TypeOfParam.Position] + _data.arrowOffset, _data.angle);
            view.Tapped += HandleTapped;
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_TUTORIAL_BTN_CLOSE, (s, id) => true, id => Close());
        }

        private void HandleTapped()
        {
            if (_data.isCloseWindowByTap)
            {
                Close();
            }
        }
    }
}
