/*
 * Non-modal popup shown when a restoration celebration ends. Show reads two optional arguments.
 * The Action argument decides whether the restoration counter reached its target, and the
 * Celebration argument gives the id used to load the progress sprites. Show then creates the view
 * and fills it; the subtype comes from the aggregator's current restoration. Close simply closes
 * the window. Continue hides the window first. If the target was reached, it runs a pooled camera
 * command toward the restored interactive and closes the window only after that command raises
 * Finished. Otherwise it closes at once.
 */
using System;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.States;
using Common;
using Common.RestorableInteractives;
using WelriNex;
using LocalizationSystem;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class RestorationFinishedWindowController : Window
    {
        private readonly IPoolManager _poolManager;
        private readonly IResourcesManager _resourcesManager;
        private IPoseidonRestorationCelebrationFinishedWindow _poseidonRestorationFinishedWindow;
        private readonly IRestorationCelebrationConfig _restorationCelebrationConfig;
        private readonly IRestorationsAggregator _restorationsAggregator;
        private readonly ICelebrationTagManager _celebrationTagManager;
        
        /// <summary>
        /// This is true only when Show found an Action argument and the restoration's counter had
        /// reached its target. It selects which Continue path runs.
        /// </summary>
        private bool _eventFinishedSuccessfully;
        /// <summary>
        /// Set in Show from the current restoration and given to the camera command when Continue
        /// is clicked.
        /// </summary>
        private InteractiveObjectsNames _interactiveObject;
        /// <summary>
        /// Show does not reset this field, so without a Celebration argument it keeps the id from
        /// the previous Show, or null on the first one.
        /// </summary>
        private string _restorationEventId;

        public RestorationFinishedWindowController(LogicAtomWindow atomWindow, IPoolManager poolManager,
            IResourcesManager resourcesManager, IRestorationCelebrationConfig restorationCelebrationConfig, 
            IRestorationsAggregator restorationsAggregator, ICelebrationTagManager celebrationTagManager)
        {
            _poolManager = poolManager;
            _resourcesManager = resourcesManager;
            _restorationCelebrationConfig = restorationCelebrationConfig;
            _restorationsAggregator = restorationsAggregator;
            _celebrationTagManager = celebrationTagManager;
        }
        
        public override bool IsModal { get { return false; } }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.RESTORATION_FINISHED_WINDOW; }
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager manager, 
            System.Collections.Generic.Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, manager, args);

            // Reset here so that a success flag from an earlier Show does not carry over when the
            // Action argument is absent.
            _eventFinishedSuccessfully = false;
            if (args.ContainsKey(TypeOfParam.Action))
            {
                // The Action argument must be a CelebrationTypeInfo, or the cast throws
                // InvalidCastException. The restoration is found through the tag that is built
                // from this type info together with InteractiveRestoration.
                var typeInfo = (CelebrationTypeInfo) args[TypeOfParam.Action];
                _eventFinishedSuccessfully = _restorationsAggregator.GetRestorationByTag(
                    _celebrationTagManager.GetTag(typeInfo, TagNames.InteractiveRestoration)).Counter.IsTargetReached;
            }

            if (args.ContainsKey(TypeOfParam.Celebration))
            {
                _restorationEventId = (string) args[TypeOfParam.Celebration];
            }
            
          Debug.LogError("Current celebration: " + _restorationEventId);
           
            // A new view is created on the popups layer on each Show.
            _poseidonRestorationFinishedWindow = CreateView<PoseidonRestorationCelebrationFinishedWindow>(binder,
                "PoseidonRestorationFinishedWindow", GUILayer.Popups);

            _poseidonRestorationFinishedWindow.SetIsFinishSuccess(_eventFinishedSuccessfully);
            _poseidonRestorationFinishedWindow.SetProgressFillSprite(
                _resourcesManager.LoadResource<Sprite>(
                    _restorationCelebrationConfig.GetNewSpriteNameByID(_restorationEventId)));
            _poseidonRestorationFinishedWindow.SetProgressBgSprite(
                _resourcesManager.LoadResource<Sprite>(
                    _restorationCelebrationConfig.GetOldSpriteNameByID(_restorationEventId)));

            // The interactive comes from the aggregator's current restoration, not from the
            // arguments passed to Show.
            _interactiveObject = _restorationsAggregator.GetCurrentRestoration().InteractiveType;
            _poseidonRestorationFinishedWindow.SetCelebrationSubType(_interactiveObject.ToString());
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Both action predicates always return true, so the buttons are never filtered.
            binder.BindAction(EventSources.WND_POSEIDON_RESTORATION_FINISHED_CLOSE, (s, s1) => true, HandleCloseClick);
            binder.BindAction(EventSources.WND_POSEIDON_RESTORATION_FINISHED_CONTINUE, (s, s1) => true, HandleContinueClick);
        }

        public override bool IsPossibleToShowErrorAsOverlay
        {
            get { return true; }
        }

        private void HandleCloseClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
        
        private void HandleContinueClick(int obj)
        {
            // Hiding first takes the popup off screen while the camera moves, but the actual Close
            // is delayed until the command finishes.
            Hide();

            if (_eventFinishedSuccessfully)
            {
                var command = _poolManager.Create<MoveCameraToInteractiveScenarioCommand>(_interactiveObject);
                EventHandler handler = null;
                // The handler starts as null so that the lambda can refer to itself and
                // unsubscribe. It therefore runs once.
                handler = (sender, args) =>
                {
                    command.Finished -= handler;
                    Close(LogicAtomWindowResult.Undefined);
                };
                command.Finished += handler;
                // When the interactive is missing, Execute finishes inside this call, so Finished
                // fires right here and the window closes immediately.
                command.Execute();
            }
            else
            {
                Close(LogicAtomWindowResult.Undefined);
            }

        }

    }
}
