/*
 * Supplies the command lists that the base celebration states factory uses for each state of the
 * Jurassic Hall event: reset, launch, run, last call, ending and dispose. Every command is created
 * by the pool manager. Most commands find their targets through tags that the celebration tag
 * manager holds for this event's type info. Launch and run switch on music, event mechanics, the
 * HUD start button, the background and the ad manager, and run also activates currency binding,
 * the story chain, rewards, tutorial, reminder, carousel and HUD resources. Last call turns off
 * the player-facing parts but keeps currency, chain and rewards. Ending tears everything down and
 * queues the end window.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts;
using Assets.scripts._ipml.Audio.Music;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Reminder;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Builder;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Assets.scripts.Common.States;
using Fungus;
using Match3;
using Match3Museum;

namespace Common.Celebrations
{
    public class JurassicHallStatesFactory : BaseCelebrationStatesFactory
    {
        private readonly IPoolManager _poolManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly IFlowchart _flowchart;
        private readonly IScenariosBuilder _scenariosBuilder;
        private readonly IM3StartButtonController _startButtonController;
        private readonly IActivatedM3Mechanics _eventMechanics;
        /// <summary>
        /// Key used for every GetTag lookup, so the tags read here are the ones registered under
        /// this same type info.
        /// </summary>
        private readonly CelebrationTypeInfo _typeInfo;

        public JurassicHallStatesFactory(
            IPoolManager poolManager,
            ICelebrationTagManager celebrationTagManager,
            IComplexTimersStorage complexTimersStorage,
            IFlowchart flowchart,
            IScenariosBuilder scenariosBuilder,
            CelebrationTypeInfo typeInfo,
            IActivatedM3Mechanics eventMechanics,
            IM3StartButtonController startButtonController)
            :
                base(poolManager, celebrationTagManager, typeInfo)
        {
            _poolManager = poolManager;
            _celebrationTagManager = celebrationTagManager;
            _complexTimersStorage = complexTimersStorage;
            _flowchart = flowchart;
            _scenariosBuilder = scenariosBuilder;
            _typeInfo = typeInfo;
            _eventMechanics = eventMechanics;
            _startButtonController = startButtonController;
        }

        /// <summary>
        /// Reset returns the event to a fresh state. It clears chain objectives and mechanics, sets
        /// bats currency to zero with initial-reward metadata, clears the initial-reward completed
        /// storage, resets flowchart actions for the dino entry, and resets tutorial, carousel and
        /// rewards.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToResetState()
        {
            var commands = new List<ICommand>
            {
                _poolManager.Create<ResetObjectivesForChainCommand>(StoryChainType.JurassicHallEvent),
                _poolManager.Create<ResetEventMechanics>(_eventMechanics),
                _poolManager.Create<ResetCurrencyCommand>(CurrencyItemsHelper.FromBats(0), new CurrencyDiffMetaData(CurrencyMetaDataNames.JurassicHallInitialReward)),
                _poolManager.Create<ResetCompletedStorageCommand>(CurrencyMetaDataNames.JurassicHallInitialReward),
                _poolManager.Create<ResetAllActionsCommand>(StoryActiveFlowchartEntries.IsDinoEventActiveEntry),
                _poolManager.Create<ResetTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)),
                _poolManager.Create<ResetCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)),
                _poolManager.Create<ResetRewardsCommand>(_typeInfo)
            };

            return commands;
        }

        protected override IEnumerable<ICommand> AddCommandsToLaunchState()
        {
            // Launch only switches on the presentation and entry points. Chain, currency binding,
            // tutorial and reminder wait for the run state.
            var commands = new List<ICommand>();

            // Main and gameplay music both switch to the Dinosaurs tracks, and each later state
            // repeats this so that the music holds.
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main,
                MainMusicPaths.Dinosaurs, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game,
                GameplayMusicPaths.Dinosaurs, 2));

            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, true));
            // With true, SetActiveEventM3ButtonState records the HUD source and registers the
            // start button controller.
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_JURASSIC_HALL,
                _startButtonController, true));
            // The ad manager is started with two tags: one that names it and one with its
            // parameters.
            commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), 
                _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));
            commands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));

            return commands;
        }

        /// <summary>
        /// Run repeats the launch commands (with background and ad manager swapped in order) and
        /// then adds the gameplay-facing parts of the event.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToRunState()
        {
            var commands = new List<ICommand>();
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main,
                MainMusicPaths.Dinosaurs, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game,
                GameplayMusicPaths.Dinosaurs, 2));

            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, true));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_JURASSIC_HALL,
                _startButtonController, true));
            commands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));

            // Binds DinoEggs in the Celebration currency group at priority 0, under this event's
            // CurrencyBinding tag.
            commands.Add(_poolManager.Create<ActivateCurrencyBindingCommand>(
                new CurrencyBindingWithPriority(CurrencyGroups.Celebration, CurrencyItemType.DinoEggs, 0,
                    _celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
            // Makes the JurassicHallEvent story chain active. Ending deactivates it again and
            // soft-stops it.
            commands.Add(_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.JurassicHallEvent));
            commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
            commands.Add(_poolManager.Create<ActivateTutorialCommand>(
                _celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            // The reminder gets a function, not a number, for time left. Each call looks up the
            // Timer tag and reads TimeLeft, so the reminder always shows the current countdown.
            commands.Add(_poolManager.Create<ActivateEventReminderCommand>(
                new CelebrationReminderInfo(
                    _celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder),
                    _typeInfo.CelebrationType,
                    GuiEventReminderPopupKeys.JurassicHallEventPopupHeader,
                    "time-event-image-dino",
                    () => _complexTimersStorage.GetTimer(_celebrationTagManager.GetTag(_typeInfo, TagNames.Timer)).TimeLeft)));
            // The carousel is matched by its tag, so Reset, Last call and Ending must find it
            // under the same tag.
            commands.Add(_poolManager.Create<ActivateCarouselCommand>
                (_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            // The HUD dino-currency and open-event resources stay active through Last call and are
            // removed only in Ending.
            commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_DINO_CURRENCY));
            commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_JURASSIC));

            return commands;
        }

        /// <summary>
        /// Last call stops new play: the mechanics, start button, background, ads, tutorial,
        /// reminder and carousel are turned off.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToLastCallState()
        {
            var commands = new List<ICommand>();
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main,
                MainMusicPaths.Dinosaurs, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game,
                GameplayMusicPaths.Dinosaurs, 2));

            // With false, mechanics are disabled and the start button is unregistered, so a
            // Match-3 level can no longer be started from the HUD.
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, false));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_JURASSIC_HALL,
                _startButtonController, false));
            commands.Add(_poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
            commands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            commands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
            commands.Add(_poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_DINO_CURRENCY));
            commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_JURASSIC));

            // Currency binding, story chain and rewards are activated again here, so they stay
            // available after the event stops taking new levels.
            commands.Add(_poolManager.Create<ActivateCurrencyBindingCommand>(new CurrencyBindingWithPriority(CurrencyGroups.Celebration, CurrencyItemType.DinoEggs, 0,
                _celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
            commands.Add(_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.JurassicHallEvent));
            commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
            return commands;
        }

        /// <summary>
        /// Ending turns off everything the earlier states turned on. It also cancels pending dino
        /// flowchart actions, queues the end window, soft-stops the chain at "DinoEvent_End", and
        /// stops the music.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToEndingState()
        {
            // Read lazily. The flowchart boolean is checked only when the end window calls this
            // function, not when the command list is built.
            Func<bool> isItLuckyScenario = () => _flowchart.GetBooleanVariable("jurassic_hall_2018_success_final");

            // The end window is shown with the lazy check as its Action parameter. It runs only
            // when HUD is on top and no level is loading, on HUD, outside a level and in story, at
            // priority Level5.
            var commands = new List<ICommand>
            {
                _poolManager.Create<SetEventMechanicsState>(_eventMechanics, false),
                _poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_JURASSIC_HALL,
                    _startButtonController, false),
                _poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)),
                _poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)),
                _poolManager.Create<DeactivateChainsHolderCommand>(StoryChainType.JurassicHallEvent),
                _poolManager.Create<DeactivateCurrencyBindingCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding)),
                _poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)),
                _poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)),
                _poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)),
                _poolManager.Create<DeactivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_DINO_CURRENCY),
                _poolManager.Create<DeactivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_JURASSIC),
                _poolManager.Create<CancelActionsWithCheck>(StoryActiveFlowchartEntries.IsDinoEventActiveEntry),
                _poolManager.Create<DeactivateCelebrationRewardsCommand>(_typeInfo),
                _poolManager.Create<ExecuteScenarioCommand>(_scenariosBuilder.New()
                    .SetScenario(_poolManager.Create<ShowWindowScenario>(LogicAtomWindow.JURASSIC_HALL_END_WINDOW, 
                        new Dictionary<TypeOfParam, object>{ { TypeOfParam.Action, isItLuckyScenario }}, true))
                    .AddConditions(_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<NoLoadingLevelCondition>())
                    .OnHud()
                    .OutOfLevel()
                    .OnStory()
                    .SetPriority(UIQueuePriority.Level5)
                    .Build()),
                _poolManager.Create<SoftStopStoryChainCommand>(StoryChainType.JurassicHallEvent, "DinoEvent_End"),
                _poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, MainMusicPaths.Dinosaurs),
                _poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game, GameplayMusicPaths.Dinosaurs)
            };
            return commands;
        }

        /// <summary>
        /// Dispose stops music, mechanics, the start button and the ad manager, and touches no
        /// other resources.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToDisposeState()
        {
            return new List<ICommand>
            {
                _poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main,
                    MainMusicPaths.Dinosaurs),
                _poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game,
                    GameplayMusicPaths.Dinosaurs),

                _poolManager.Create<SetEventMechanicsState>(_eventMechanics, false),
                _poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_JURASSIC_HALL,
                    _startButtonController, false),
                _poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager))
            };
        }
    }
}
