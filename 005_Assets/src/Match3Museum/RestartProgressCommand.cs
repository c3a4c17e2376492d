/*
 * Command that runs the restart-progress check, then completes synchronously after the check
 * returns.
 */
using Common;

namespace Match3Museum
{
    public class RestartProgressCommand: Command
    {
        private readonly IRestartProgressManager _restartProgressManager;
        
        public RestartProgressCommand(IRestartProgressManager restartProgressManager)
        {
            _restartProgressManager = restartProgressManager;
        }

        public override void Do()
        {
            _restartProgressManager.CheckProgressForNeededRestart();
            OnDone();
        }
    }
}
