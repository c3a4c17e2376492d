/*
 * Command that initializes the finished-tutorials listener, then completes synchronously after
 * that call returns.
 */
using Assets.scripts.Common.Scenarios.Tutorial;

namespace Common
{
    public class StartListenTutorialsCommand: Command
    {
        private readonly IFinishedTutorialsListener _tutorialsListener;
        
        public StartListenTutorialsCommand(IFinishedTutorialsListener tutorialsListener)
        {
            _tutorialsListener = tutorialsListener;
        }

        public override void Do()
        {
            _tutorialsListener.Initialize();
            OnDone();
        }
    }
}
