/*
 * Non-modal popup for the current restoration. It shows sprites, a fill angle, localized texts,
 * the reward list, progress and a live countdown. Show pulls all data from the aggregator's
 * current restoration, keyed by its StringId. It builds a CelebrationTypeInfo that serves both to
 * fetch rewards and to find the timer by tag. It then subscribes to the game loop Tick so the
 * remaining time refreshes, and OnClose removes that subscription. Play closes the window. If the
 * restoration is still active, it starts match-3 once the combined condition reports that
 * execution is allowed, either at once or when the condition's flag changes to true.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.RestorableInteractives;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Locks;
using Assets.scripts.Common.States;
using Common;
using Common.RestorableInteractives;
using LocalizationSystem;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class RestorationWindowController : Window
    {
        private readonly IMetaGameStartController _startMatch3;
        private readonly IGameLoop _gameLoop;
        private readonly IUIManager _uiManager;
        private readonly IResourcesManager _resourcesManager;
        private readonly ICelebrationRewardsManager _celebrationRewardsManager;
        private readonly IRestorationCelebrationConfig _restorationCelebrationConfig;
        private readonly IScenariosLocker _scenariosLocker;
        private readonly IRestorationsAggregator _restorationsAggregator;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly ICelebrationTagManager _celebrationTagManager;

        /// <summary>
        /// Created in Show; every update method writes to it, so they all rely on Show having run
        /// first.
        /// </summary>
        private IRestorationCelebrationWindow _restorationWindow;
        /// <summary>
        /// A new condition is built on each Play click. It stays listening until it reports true.
        /// </summary>
        private IScenarioCondition _startM3Condition;
        private InteractiveRestoration _interactiveRestoration;
        /// <summary>
        /// Looked up in Show by the Timer tag of the restoration's type info, and read on every
        /// tick.
        /// </summary>
        private IComplexTimer _complexTimer;

        public RestorationWindowController(LogicAtomWindow atomWindow, IMetaGameStartController startMatch3, IGameLoop gameLoop, 
            ICelebrationRewardsManager celebrationRewardsManager, IUIManager uiManager, IResourcesManager resourcesManager,
            IRestorationCelebrationConfig restorationCelebrationConfig, IScenariosLocker scenariosLocker, IRestorationsAggregator restorationsAggregator,
            IComplexTimersStorage complexTimersStorage, ICelebrationTagManager celebrationTagManager)
        {
            _startMatch3 = startMatch3;
            _gameLoop = gameLoop;
            _resourcesManager = resourcesManager;
            _celebrationRewardsManager = celebrationRewardsManager;
            _uiManager = uiManager;
            _restorationCelebrationConfig = restorationCelebrationConfig;
            _scenariosLocker = scenariosLocker;
            _restorationsAggregator = restorationsAggregator;
            _complexTimersStorage = complexTimersStorage;
            _celebrationTagManager = celebrationTagManager;
        }
        
        public override bool IsModal { get { return false; } }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.POSEIDON_RESTORATION_WINDOW; }
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager manager, 
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, manager, args);

            _interactiveRestoration = _restorationsAggregator.GetCurrentRestoration();
            
            Debug.LogError("Current celebration: " + _interactiveRestoration.StringId);
           
            _restorationWindow = CreateView<RestorationCelebrationWindow>(binder,
                "PoseidonRestorationWindow", GUILayer.Popups);
            
            _restorationWindow.SetProgressFillSprite(
                _resourcesManager.LoadResource<Sprite>(
                    _restorationCelebrationConfig.GetNewSpriteNameByID(_interactiveRestoration.StringId)));
            _restorationWindow.SetProgressBgSprite(
                _resourcesManager.LoadResource<Sprite>(
                    _restorationCelebrationConfig.GetOldSpriteNameByID(_interactiveRestoration.StringId)));
            _restorationWindow.SetFillAmountAngel(
                _restorationCelebrationConfig.GetFillAmountAngelByID(_interactiveRestoration.StringId));

            // Keys are built by appending suffixes to the id. For example, id X gives
            // "X_started_popup_header_label" and "X_started_popup_description_label".
            _restorationWindow.SetCaptionTextKey(_interactiveRestoration.StringId + "_started_popup_header_label");
            _restorationWindow.SetContentTextKey(_interactiveRestoration.StringId + "_started_popup_description_label");
            
            // The same type info feeds both the reward lookup and the timer tag, so both refer to
            // one restoration.
            var typeInfo = new CelebrationTypeInfo(CelebrationType.Restoration, _interactiveRestoration.InteractiveType.ToString());
            // The counter target is passed along with the rewards, giving the view the total
            // number of steps.
            _restorationWindow.Init(_celebrationRewardsManager.GetRewardFullInfoList(typeInfo), _interactiveRestoration.Counter.Target);
            _complexTimer = _complexTimersStorage.GetTimer(_celebrationTagManager.GetTag(typeInfo, TagNames.Timer));
            // The time and progress are set once before the Tick subscription, so the view is
            // filled right away. Progress is not updated on later ticks.
            UpdateRemainingTime();
            UpdateProgress();           
            // Removed in OnClose. Each Show adds the handler once.
            _gameLoop.Tick += DoWhenTick;
            
        }

        protected override void OnClose()
        {
            base.OnClose();
            _gameLoop.Tick -= DoWhenTick;
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_POSEIDON_RESTORATION_CLOSE, (s, s1) => true, HandleCloseClick);
            binder.BindAction(EventSources.WND_POSEIDON_RESTORATION_PLAY, (s, s1) => true, HandlePlayClick);
        }

        public override bool IsPossibleToShowErrorAsOverlay
        {
            get { return true; }
        }

        private void HandleCloseClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
        
        private void HandlePlayClick(int obj)
        {
            // Closing first removes this popup before the TopWindowCondition checks which window
            // is on top.
            Close(LogicAtomWindowResult.Undefined);

            // If the restoration is no longer active, the click only closes the window.
            if (_restorationsAggregator.IsRestorationActive(_interactiveRestoration.Tag))
            {
                // Combines two checks: that no scenario lock is held, and that the HUD window is
                // on top.
                _startM3Condition = new MultiplePopupCondition(new List<IScenarioCondition>{ new NoScenariosLockersCondition(_scenariosLocker), new TopWindowCondition(_uiManager, LogicAtomWindow.HUD) });
                _startM3Condition.StartListen();
                if (false == _startM3Condition.CanExecute)
                {
                    _startM3Condition.ExecuteFlagChanged += DoWhenTimeToStartM3;
                }
                else
                {
                    // When the condition already holds, the handler is called directly with true
                    // instead of waiting for an event.
                    DoWhenTimeToStartM3(this, new EventArgsGeneric<bool>(true));
                }
            }
        }

        /// <summary>
        /// Returns false on both paths. When BlockEscape is set, the window stays open.
        /// </summary>
        public override bool EscapeClick()
        {
            if (BlockEscape)
            {
                return false;
            }

            Close(LogicAtomWindowResult.Undefined);
            return false;
        }

        private void DoWhenTimeToStartM3(object sender, EventArgsGeneric<bool> e)
        {
            // A change to false is ignored, and the handler stays subscribed until the flag
            // becomes true.
            if (e.SomeObject == false) return;
            
            // The handler unsubscribes and the condition stops listening before match-3 starts, so
            // StartMatch3 is called once per Play click.
            _startM3Condition.ExecuteFlagChanged -= DoWhenTimeToStartM3;
            _startM3Condition.StopListen();
            _startMatch3.StartMatch3();
        }
        
        private void DoWhenTick(object sender, EventArgs e)
        {                                            
            UpdateRemainingTime();
        }
        
        private void UpdateRemainingTime()
        {
            // The cast drops the fraction, so 59.9 seconds left shows as 59.
            var roundedLeftTime = (int)_complexTimer.TimeLeft;
            
            if (_restorationWindow.Time != roundedLeftTime) // protection from setting the same value
            {
                _restorationWindow.SetRemainingTime(roundedLeftTime);
            }
        }
        
        private void UpdateProgress()
        {
            // The float cast avoids integer division: 3 of 10 gives 0.3 instead of 0. A Target of
            // 0 yields NaN or infinity.
            _restorationWindow.SetProgress(_interactiveRestoration.Counter.CurrentProgress / (float)_interactiveRestoration.Counter.Target);
        }
    }
}
