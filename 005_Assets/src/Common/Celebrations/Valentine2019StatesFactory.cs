/*
 * Builds the command lists for a Valentine 2019 celebration in each of its states: reset, launch,
 * run, last call, ending and dispose. Every command comes from the pool manager. Most commands are
 * keyed by tags that the celebration tag manager derives from the same type info and a tag name,
 * so the activate and deactivate commands in different states address the same resources. The base
 * factory also receives the pool manager, tag manager and type info; these overrides only say
 * which commands each state gets and in what order.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts._ipml.Audio.Music;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Reminder;
using Assets.scripts.Common.Scenarios.Global.Builder;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Assets.scripts.Common.States;
using FancyScrollView;
using Fungus;
using Match3;
using Match3Museum;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Celebrations
{
    public class Valentine2019StatesFactory : BaseCelebrationStatesFactory
    {
        private readonly IPoolManager _poolManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly IScenariosBuilder _scenariosBuilder;
        private readonly IFlowchart _flowchart;
        private readonly IM3StartButtonController _startButtonController;
        private readonly IValentineConfig _valentineConfig;
        private readonly CelebrationTypeInfo _typeInfo;
        private readonly IActivatedM3Mechanics _m3Mechanics;
        /// <summary>
        /// Resource path of the main-loop track, shared by the music activate and deactivate
        /// commands in several states, so changing it here changes all of them together.
        /// </summary>
        private string _backgroundMusicName = "Audio/ambience/m_main_loop_valentine2019";


        /// <summary>
        /// The pool manager, tag manager and type info go both to the base constructor and into
        /// this class's own fields.
        /// </summary>
        public Valentine2019StatesFactory(CelebrationTypeInfo typeInfo, IActivatedM3Mechanics m3Mechanics, IPoolManager poolManager, ICelebrationTagManager celebrationTagManager, IComplexTimersStorage complexTimersStorage, IScenariosBuilder scenariosBuilder, IFlowchart flowchart, IM3StartButtonController startButtonController, IValentineConfig valentineConfig) : base(poolManager, celebrationTagManager, typeInfo)
        {
            _typeInfo = typeInfo;
            _m3Mechanics = m3Mechanics;
            _poolManager = poolManager;
            _celebrationTagManager = celebrationTagManager;
            _complexTimersStorage = complexTimersStorage;
            _scenariosBuilder = scenariosBuilder;
            _flowchart = flowchart;
            _startButtonController = startButtonController;
            _valentineConfig = valentineConfig;
        }

        /// <summary>
        /// Returns commands that clear saved event progress. They reset the Valentine 2019 chain's
        /// objectives, reset hearts to zero with a metadata key, and clear the completed-storage
        /// entry under that same key and the actions under the event-active key. They also reset
        /// tutorial, carousel and rewards state for this celebration.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToResetState()
        {
            var commands = new List<ICommand>();

            commands.Add(_poolManager.Create<ResetObjectivesForChainCommand>(StoryChainType.Valentine2019Event));
            // The same string is passed as currency metadata here and as the storage key on the
            // next line.
            commands.Add(_poolManager.Create<ResetCurrencyCommand>(CurrencyItemsHelper.FromHearts(0), new CurrencyDiffMetaData("valentine2019_event_initial_reward")));
            commands.Add(_poolManager.Create<ResetCompletedStorageCommand>("valentine2019_event_initial_reward"));
            // The same action key is cancelled with a check in the ending state.
            commands.Add(_poolManager.Create<ResetAllActionsCommand>("is_valentine2019_event_active"));
            commands.Add(_poolManager.Create<ResetTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            commands.Add(_poolManager.Create<ResetCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            commands.Add(_poolManager.Create<ResetRewardsCommand>(_typeInfo));

            return commands;
        }

        /// <summary>
        /// Returns commands that switch the event on: main and game music, event mechanics, the HUD
        /// start button, the event ad manager and the background. Unlike the run state, it binds no
        /// currency and activates no chains holder, rewards, tutorial, reminder or carousel.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToLaunchState()
        {
            var commands = new List<ICommand>();

            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, _backgroundMusicName, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic, 2));
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_m3Mechanics, true));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE2019, _startButtonController, true));
            // The ad manager gets both the ad-manager tag and the params tag; the deactivate
            // commands in later states pass only the ad-manager tag.
            commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));
            commands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));

            return commands;
        }


        /// <summary>
        /// Returns the full active set: everything from launch plus the Hearts2019 currency
        /// binding, the chains holder for the Valentine 2019 chain, rewards, the HUD currency and
        /// open-window buttons, the tutorial, a reminder popup and the carousel. The background
        /// comes before the ad manager here, which is the reverse of the launch order.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToRunState()
        {
            var commands = new List<ICommand>();

            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, _backgroundMusicName, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic, 2));
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_m3Mechanics, true));
            commands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));
            // Ties Hearts2019 to the celebration currency group under the currency-binding tag,
            // which the ending state deactivates.
            commands.Add(_poolManager.Create<ActivateCurrencyBindingCommand>(new CurrencyBindingWithPriority(CurrencyGroups.Celebration, CurrencyItemType.Hearts2019, 0, _celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
            commands.Add(_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.Valentine2019Event));
            commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE2019, _startButtonController, true));
            commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_HEARTS2019));
            commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_VALENTINE2019));
            commands.Add(_poolManager.Create<ActivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            // The time-left value is produced by a lambda, so the timer is looked up by its tag
            // and TimeLeft is read each time the lambda runs, not when this list is built.
            commands.Add(_poolManager.Create<ActivateEventReminderCommand>(new CelebrationReminderInfo(
                _celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder), _typeInfo.CelebrationType,
                "valentine_2019_event_popup_header", "time-event-image-valentie19",
                () => _complexTimersStorage.GetTimer(_celebrationTagManager.GetTag(_typeInfo, TagNames.Timer)).TimeLeft)));
            commands.Add(_poolManager.Create<ActivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            return commands;
        }

        /// <summary>
        /// Returns commands for the closing period. Music keeps playing, mechanics and the start
        /// button are turned off, and the background, ad manager, tutorial, reminder and carousel
        /// are deactivated. The currency and open-window buttons, currency binding, chains holder
        /// and rewards stay active.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToLastCallState()
        {
            var commands = new List<ICommand>();

            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, _backgroundMusicName, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic, 2));
            // Passing false here, where launch and run pass true, switches event mechanics off
            // while other parts of the event stay on.
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_m3Mechanics, false));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE2019, _startButtonController, false));
            commands.Add(_poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
            commands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            commands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
            commands.Add(_poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));

            commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_HEARTS2019));
            commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_VALENTINE2019));
            commands.Add(_poolManager.Create<ActivateCurrencyBindingCommand>(new CurrencyBindingWithPriority(CurrencyGroups.Celebration, CurrencyItemType.Hearts2019, 0, _celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
            commands.Add(_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.Valentine2019Event));
            commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));

            return commands;
        }

        /// <summary>
        /// Returns commands that tear the event down, show the end window, soft-stop the story
        /// chain and, last of all, stop both music tracks, all in one ordered list.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToEndingState()
        {
            // The flowchart boolean is read each time the predicate is invoked, not when the list
            // is built; the predicate reaches the end window as its Action parameter.
            Func<bool> predicate = () => _flowchart.GetBooleanVariable("valentine_2019_success_final");

            // The end window is shown through a scenario wrapped in ExecuteScenarioCommand, set on
            // the HUD, out of level and on the story, with level-5 UI queue priority. It comes
            // after the teardown commands and before the chain soft-stop and the music
            // deactivation.
            var commands = new List<ICommand>()
            {
                _poolManager.Create<SetEventMechanicsState>(_m3Mechanics, false),
                _poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)),
                _poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)),
                _poolManager.Create<DeactivateChainsHolderCommand>(StoryChainType.Valentine2019Event),
                _poolManager.Create<DeactivateCurrencyBindingCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding)),
                _poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)),
                _poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)),
                _poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)),
                _poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE2019, _startButtonController, false),
                _poolManager.Create<DeactivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_HEARTS2019),
                _poolManager.Create<DeactivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_VALENTINE2019),
                _poolManager.Create<CancelActionsWithCheck>("is_valentine2019_event_active"),
                _poolManager.Create<DeactivateCelebrationRewardsCommand>(_typeInfo),

                _poolManager.Create<ExecuteScenarioCommand>(_scenariosBuilder.New()
                    .SetScenario(_poolManager.Create<ShowWindowScenario>(LogicAtomWindow.VALENTINE_2019_END_WINDOW,
                        new Dictionary<TypeOfParam, object> { { TypeOfParam.Action, predicate } }, true))
                    .OnHud().OutOfLevel().OnStory().SetPriority(Assets.scripts.Common.Scenarios.Global.Priority.UIQueuePriority.Level5).Build()),

                _poolManager.Create<SoftStopStoryChainCommand>(StoryChainType.Valentine2019Event, "Valentine_2019_End"),
                _poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, _backgroundMusicName),
                _poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic)
            };

            return commands;
        }


        /// <summary>
        /// Returns a short cleanup list that stops both music tracks, turns mechanics and the start
        /// button off and deactivates the ad manager. It leaves the background, tutorial, reminder,
        /// carousel, bindings and chains alone.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToDisposeState()
        {
            var commands = new List<ICommand>();

            commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, _backgroundMusicName));
            commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic));
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_m3Mechanics, false));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE2019, _startButtonController, false));
            commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
            
            return commands;
        }
    }
}
