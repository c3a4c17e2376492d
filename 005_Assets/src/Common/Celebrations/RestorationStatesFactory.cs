/*
 * Supplies the command lists a restoration celebration runs in its reset, launch, run, last call,
 * ending and dispose states. The story chain is derived from the event id. Every tag the commands
 * need is fetched from the celebration tag manager, by this celebration's type info and a TagNames
 * key, at the moment a list is built rather than when its commands run. Each method returns a
 * fresh list of newly pooled commands in the order they are added, and the ending list closes by
 * queueing the restoration finished window.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.Reminder;
using Assets.scripts.Common.Scenarios.Global.Builder;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Assets.scripts.Common.States;
using Common.RestorableInteractives;
using Fungus;
using Match3;
using Match3Museum;

namespace Common.Celebrations
{
    public class RestorationStatesFactory : BaseCelebrationStatesFactory
    {
        private readonly IPoolManager _poolManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly IScenariosBuilder _scenariosBuilder;
        private readonly IRestorationCelebrationConfig _restorationCelebrationConfig;
        private readonly IRestorationsAggregator _restorationsAggregator;
        private readonly IFlowchart _flowchart;
        private readonly CelebrationTypeInfo _typeInfo;
        private readonly StoryChainType _storyChainType;
        private readonly string _eventId;

        public RestorationStatesFactory(IPoolManager poolManager, ICelebrationTagManager celebrationTagManager, IComplexTimersStorage complexTimersStorage,
            IScenariosBuilder scenariosBuilder, IRestorationCelebrationConfig restorationCelebrationConfig, IRestorationsAggregator restorationsAggregator,
            IFlowchart flowchart, CelebrationTypeInfo typeInfo, string eventId)
            : base(poolManager, celebrationTagManager, typeInfo)
        {
            _poolManager = poolManager;
            _celebrationTagManager = celebrationTagManager;
            _complexTimersStorage = complexTimersStorage;
            _scenariosBuilder = scenariosBuilder;
            _restorationCelebrationConfig = restorationCelebrationConfig;
            _restorationsAggregator = restorationsAggregator;
            _flowchart = flowchart;
            _typeInfo = typeInfo;
            _eventId = eventId;

            // Enum.Parse is case-sensitive and throws if no member matches, so an event id "abc"
            // requires a member named exactly CelebrationSpecial_abc. The id is also reused below
            // as a prefix for flowchart variable, block and localization keys.
            _storyChainType = (StoryChainType)System.Enum.Parse(typeof(StoryChainType), "CelebrationSpecial_" + eventId);
        }
        
        /// <summary>
        /// Clears the event's progress in this order: chain objectives, the actions under a fixed
        /// key, the tutorial, the interactive restoration counter, and the
        /// &lt;eventId&gt;_levels_completed flowchart variable (set to 0). It then soft-stops the
        /// chain at its default initialization block and resets the rewards.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToResetState()
        {
            List<ICommand> resetCommands = new List<ICommand>();

            resetCommands.Add(_poolManager.Create<ResetObjectivesForChainCommand>(_storyChainType));
            resetCommands.Add(_poolManager.Create<ResetAllActionsCommand>("is_poseidon_restoration_event_started"));
            resetCommands.Add(_poolManager.Create<ResetTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            resetCommands.Add(_poolManager.Create<ResetInteractiveRestorationCounterCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.InteractiveRestoration)));
            resetCommands.Add(_poolManager.Create<SetIntFlowchartVariableCommand>(_eventId + "_levels_completed", 0));
            resetCommands.Add(_poolManager.Create<SoftStopStoryChainCommand>(_storyChainType, _flowchart.GetDefaultInitializationBlockName(_storyChainType)));
            resetCommands.Add(_poolManager.Create<ResetRewardsCommand>(_typeInfo));

            return resetCommands;
        }

        /// <summary>
        /// Launch only switches on the background and the interactive restoration.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToLaunchState()
        {
            List<ICommand> launchCommands = new List<ICommand>();

            launchCommands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            launchCommands.Add(_poolManager.Create<ActivateInteractiveRestorationCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.InteractiveRestoration)));

            return launchCommands;
        }

        /// <summary>
        /// Run activates the restoration and background again, then the story chain holder,
        /// rewards, tutorial, event reminder and HUD restoration button.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToRunState()
        {
            List<ICommand> runCommands = new List<ICommand>();
            runCommands.Add(_poolManager.Create<ActivateInteractiveRestorationCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.InteractiveRestoration)));
            runCommands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            runCommands.Add(_poolManager.Create<ActivateChainsHolderCommand>(_storyChainType, _celebrationTagManager.GetTag(_typeInfo, TagNames.StoryChain)));
            runCommands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
            runCommands.Add(_poolManager.Create<ActivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            // The time-left lambda looks the timer up again on every call, so it reports the
            // current remaining time rather than a value captured when this list was built.
            runCommands.Add(_poolManager.Create<ActivateEventReminderCommand>(new CelebrationReminderInfo(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder),
                _typeInfo.CelebrationType, _eventId + "_started_popup_header_label", _restorationCelebrationConfig.GetNewSpriteNameByID(_eventId),
                () => _complexTimersStorage.GetTimer(_celebrationTagManager.GetTag(_typeInfo, TagNames.Timer)).TimeLeft)));
            runCommands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_RESTORATION));

            return runCommands;
        }

        /// <summary>
        /// Last call switches off the background, tutorial and reminder, but keeps the HUD button,
        /// story chain holder and rewards active.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToLastCallState()
        {
            List<ICommand> lastCallCommands = new List<ICommand>();

            lastCallCommands.Add(_poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            lastCallCommands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            lastCallCommands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
            lastCallCommands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_RESTORATION));
            lastCallCommands.Add(_poolManager.Create<ActivateChainsHolderCommand>(_storyChainType, _celebrationTagManager.GetTag(_typeInfo, TagNames.StoryChain)));
            lastCallCommands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));

            return lastCallCommands;
        }

        /// <summary>
        /// Ending first activates the interactive restoration and then switches off the background,
        /// tutorial, reminder, HUD button and rewards. It also cancels the actions keyed by
        /// restoration_event_active_ plus the interactive name tag, soft-stops the chain at the
        /// &lt;eventId&gt;_end block, and finally queues the finished window.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToEndingState()
        {
            List<ICommand> endingCommands = new List<ICommand>();

            endingCommands.Add(_poolManager.Create<ActivateInteractiveRestorationCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.InteractiveRestoration)));
            endingCommands.Add(_poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            endingCommands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            endingCommands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
            endingCommands.Add(_poolManager.Create<DeactivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_RESTORATION));
            endingCommands.Add(
                _poolManager.Create<CancelActionsWithCheck>("restoration_event_active_" + _celebrationTagManager.GetTag(_typeInfo, TagNames.InteractiveName)));
            endingCommands.Add(_poolManager.Create<DeactivateCelebrationRewardsCommand>(_typeInfo));
            endingCommands.Add(_poolManager.Create<SoftStopStoryChainCommand>(_storyChainType, _eventId + "_end"));

            // The window scenario carries two conditions, that the HUD is the top window and that
            // no level is loading, and runs at priority Level5. Its analytics name is upper-cased:
            // type A and subtype b give A_B_FINISHED_WINDOW.
            endingCommands.Add(
                _poolManager.Create<ExecuteScenarioCommand>(
                    _scenariosBuilder.New()
                        .SetScenario(_poolManager.Create<ShowWindowScenario>(LogicAtomWindow.RESTORATION_FINISHED_WINDOW, new Dictionary<TypeOfParam, object>
                        {
                            {TypeOfParam.Action, _typeInfo},
                            {TypeOfParam.Celebration, _eventId},
                            {TypeOfParam.AnalyticsType,
                                string.Format("{0}_{1}_finished_window", _typeInfo.CelebrationType, _typeInfo.CelebrationSubType).ToUpper()}
                        }, true))
                        .AddConditions(_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD), _poolManager.Create<NoLoadingLevelCondition>())
                        .OnHud().OutOfLevel().OnStory().SetPriority(UIQueuePriority.Level5).Build()));

            return endingCommands;
        }

        /// <summary>
        /// Dispose switches off the story chain holder and the interactive restoration, both of
        /// which the ending state left active.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToDisposeState()
        {
            List<ICommand> disposeCommands = new List<ICommand>();
            disposeCommands.Add(_poolManager.Create<DeactivateChainsHolderCommand>(_storyChainType));
            disposeCommands.Add(_poolManager.Create<DeactivateInteractiveRestorationCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.InteractiveRestoration)));
            return disposeCommands;
        }
    }
}
