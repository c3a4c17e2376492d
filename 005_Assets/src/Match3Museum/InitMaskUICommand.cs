/*
 * Startup command that initializes the mask UI controller.
 */
using Common;

namespace Match3Museum
{
    public class InitMaskUICommand : Command
    {
        private readonly IMaskUIController _maskUIController;

        public InitMaskUICommand(IMaskUIController maskUIController)
        {
            _maskUIController = maskUIController;
        }

        public override void Do()
        {
            _maskUIController.Initialize();
            // OnDone follows Initialize directly, so the command completes synchronously.
            OnDone();
        }
    }
}
