/*
 * Celebration button controller for Halloween: it reports HUD_OPEN_HALLOWEEN as its event source
 * and opens the Halloween event window through the UI manager when its popup is requested, passing
 * an empty parameter dictionary; everything else comes from DefaultCelebrationButtonController.
 */
using System;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using Common;

namespace Match3Museum
{
    public class HalloweenCelebrationButtonController : DefaultCelebrationButtonController
    {
        private readonly IUIManager _uiManager;

        public HalloweenCelebrationButtonController(IGameLoop gameLoop, 
            Func<string, string, bool> buttonsLocked,
            IUIManager uiManager,
            IImprovedCelebrationsManager celebrationsManager,
            CelebrationType celebrationType)
            : base(gameLoop, buttonsLocked, celebrationsManager, celebrationType)
        {
            _uiManager = uiManager;
        }

        protected override void OpenPopup()
        {
            // A fresh empty dictionary is built on every call, so no parameters carry over between
            // openings.
            _uiManager.CreateWindow(
                LogicAtomWindow.HALLOWEEN_EVENT_WINDOW,
                new System.Collections.Generic.Dictionary<TypeOfParam, object>(),
                0,
                false
                );
        }

        public override EventSources EventSources
        {
            get { return global::EventSources.HUD_OPEN_HALLOWEEN; }
        }
    }
    
}
