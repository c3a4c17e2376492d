/*
 * Opens a window of the configured type with the given arguments and modality. It then finishes
 * the scenario step only when that window raises AfterCloseWindow, so the step lasts as long as
 * the window stays open.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class ShowWindowScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly Match3Museum.IUIManager _uiManager;
        private readonly Match3Museum.Popup.LogicAtomWindow _type;
        private readonly System.Collections.Generic.Dictionary<TypeOfParam, object> _args;
        private readonly bool _isModal;

        public ShowWindowScenarioCommand(Match3Museum.IUIManager uiManager, Match3Museum.Popup.LogicAtomWindow type, System.Collections.Generic.Dictionary<TypeOfParam, object> args, bool isModal)
        {
            _uiManager = uiManager;
            _type = type;
            _args = args;
            _isModal = isModal;
        }

        public override void Execute()
        {
            IWindow createdWindow = _uiManager.CreateWindow(_type, _args, 0, _isModal);
            // The subscription is made on the created instance, so only closing this window ends
            // the step, not closing another window of the same type.
            createdWindow.AfterCloseWindow += HandleWindowClosed;
        }

        private void HandleWindowClosed(object sender, global::Common.EventArgsGeneric<IWindow, Match3Museum.Popup.LogicAtomWindowResult> e)
        {
            // Detaches from the window carried in the event args before finishing, so the handler
            // runs once.
            e.SomeFirstObject.AfterCloseWindow -= HandleWindowClosed;
            Finish();
        }
    }
}
