/*
 * Startup step that logs a debug message, initializes the GDPR manager and reports completion as
 * soon as Init returns, with no callback awaited.
 */
using Common;
using WelriNex;
using Zenject;

namespace Match3Museum
{
    public class InitGDPRCommand : Command
    {
        private readonly IGDPRManager _gdprManager;
        private readonly IQuavinorLogger _logger;

        [Inject]
        public InitGDPRCommand(IGDPRManager gdprManager, IQuavinorLogger logger)
        {
            _gdprManager = gdprManager;
            _logger = logger;
        }
    
        public override void Do()
        {
            _logger.LogMessage("InitGDPRCommand Do", LoggerLevel.Debug, LoggerChannel.Game);
            _gdprManager.Init();
            OnDone();
        }
    }
}
