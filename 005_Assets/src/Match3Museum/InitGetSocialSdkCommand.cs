/*
 * Startup step that initializes the GetSocial manager and completes only when its Inited event
 * fires. It logs a debug message when it starts and another when it finishes.
 */
using System;
using Common;
using WelriNex;
using Zenject;

namespace Match3Museum
{
    public class InitGetSocialSdkCommand: Command
    {
        private readonly IGetSocialManager _getSocialManager;
        private readonly IQuavinorLogger _quavinorLogger;

        [Inject]
        public InitGetSocialSdkCommand(IGetSocialManager getSocialManager, IQuavinorLogger quavinorLogger)
        {
            _getSocialManager = getSocialManager;
            _quavinorLogger = quavinorLogger;
        }
        
        public override void Do()
        {
            _quavinorLogger.LogMessage("GetSocial init started", LoggerLevel.Debug, LoggerChannel.Game);
            // The handler is attached before Init, so an Inited raised during Init still completes
            // the command.
            _getSocialManager.Inited += GetSocialManagerOnInited;
            _getSocialManager.Init();
        }

        private void GetSocialManagerOnInited(object sender, EventArgs eventArgs)
        {
            _quavinorLogger.LogMessage("GetSocial init finished", LoggerLevel.Debug, LoggerChannel.Game);
            // Detaching here keeps a later Inited from calling OnDone again on a command that has
            // already finished.
            _getSocialManager.Inited -= GetSocialManagerOnInited;
            OnDone();
        }
    }
}
