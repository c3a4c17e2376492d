/*
 * Celebration button controller for Valentine 2019: it reports HUD_OPEN_VALENTINE2019 as its event
 * source and opens VALENTINE_2019_WINDOW through the UI manager with an empty parameter
 * dictionary; other behavior comes from DefaultCelebrationButtonController.
 */
using System;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using Common;

namespace Match3Museum
{
    public class Valentine2019CelebrationButtonController : DefaultCelebrationButtonController
    {
        private readonly IUIManager _uiManager;

        public Valentine2019CelebrationButtonController(IGameLoop gameLoop, 
            Func<string, string, bool> buttonsLocked,
            IUIManager uiManager,
            IImprovedCelebrationsManager celebrationsManager,
            CelebrationType celebrationType)
            : base(gameLoop, buttonsLocked, celebrationsManager, celebrationType)
        {
            // The UI manager is kept only for OpenPopup; the other dependencies go to the base
            // constructor.
            _uiManager = uiManager;
        }

        public override EventSources EventSources
        {
            get { return global::EventSources.HUD_OPEN_VALENTINE2019; }
        }

        protected override void OpenPopup()
        {
            _uiManager.CreateWindow(
                 LogicAtomWindow.VALENTINE_2019_WINDOW,
                 new System.Collections.Generic.Dictionary<TypeOfParam, object>(),
                 0,
                 false
                 );
        }
    }
}
