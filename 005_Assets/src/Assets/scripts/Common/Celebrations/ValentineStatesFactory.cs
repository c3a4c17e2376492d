/*
 * Supplies the base celebration factory with the Valentine event's command lists for its reset,
 * launch, run, last-call, ending and dispose states. Every command is obtained from the pool
 * manager, and most are keyed by tags that the tag manager resolves from the stored celebration
 * type info, so an activate command in one state and the matching deactivate command in another
 * address the same resource. Each method builds a new list on every call and returns the commands
 * in the order they were added. Music tracks, story block names and the start button come from the
 * injected config and controllers.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Celebrations;
using Common.InteractiveObjects;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Reminder;
using Assets.scripts.Common.Scenarios.Global.Builder;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Match3;
using Match3Museum;
using Assets.scripts.Common.States;
using Assets.scripts._ipml.Audio.Music;
using Fungus;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Assets.scripts.Common.Celebrations {
    /// <summary>
    /// Fields hold the constructor arguments for use in the state builders. The pool manager, tag
    /// manager and type info are also passed to the base class.
    /// </summary>
    public class ValentineStatesFactory : BaseCelebrationStatesFactory {
        private readonly IPoolManager _poolManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly IActivatedM3Mechanics _eventMechanics;
        private readonly IValentineConfig _valentineConfig;
        private readonly IM3StartButtonController _startButtonController;
        private readonly IScenariosBuilder _scenariosBuilder;
        private readonly IFlowchart _flowchart;
        /// <summary>
        /// Passed to every GetTag call, so each tag lookup is scoped to this celebration type and
        /// not to another celebration sharing the tag names.
        /// </summary>
        private readonly CelebrationTypeInfo _typeInfo;

        public ValentineStatesFactory(IPoolManager poolManager, ICelebrationTagManager celebrationTagManager,
            IComplexTimersStorage complexTimersStorage, CelebrationTypeInfo typeInfo, IActivatedM3Mechanics eventMechanics, IValentineConfig valentineConfig, 
            IM3StartButtonController startButtonController, IScenariosBuilder scenariosBuilder, IFlowchart flowchart) 
            : base(poolManager, celebrationTagManager, typeInfo) {
            _poolManager = poolManager;
            _celebrationTagManager = celebrationTagManager;
            _complexTimersStorage = complexTimersStorage;
            _typeInfo = typeInfo;
            
            _eventMechanics = eventMechanics;
            _valentineConfig = valentineConfig;
            _startButtonController = startButtonController;
            _scenariosBuilder = scenariosBuilder;
            _flowchart = flowchart;
        }
		
        /// <summary>
        /// Restores the scene and progress to the pre-event baseline. It shows the plain bush and
        /// hides the animated bush and every fountain, bench, lamp and border object. It then
        /// clears story objectives, hearts, the initial-reward flag, mechanics, pending actions,
        /// tutorial, carousel, rewards, plan, fountain manager and the bonus chain's losing streak.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToResetState() {
            var commands = new List<ICommand>();
			
            // The plain bush is the only object shown here. Every other interactive object in this
            // list is hidden.
            commands.Add(_poolManager.Create<ShowInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_bush,
                ShowInteractiveFlowTypes.Service, false, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_bush_anim, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_area_for_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_area_pavement_for_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_crane_lower_basin_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_lower_basin_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_benches_1, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_benches_2, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_lamp_posts_1, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_lamp_posts_2, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_crane_second_tier_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_second_tier_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_fountain_statues, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_plant_border, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_plant_border_2, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_third_tier_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_flowers_around_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_colored_fountain, false));
            commands.Add(_poolManager.Create<HideInteractiveObjectCommand>(InteractiveObjectsNames.valentine_day_fourth_tier_fountain, false));
            
            commands.Add(_poolManager.Create<ResetObjectivesForChainCommand>(StoryChainType.ValentineEvent));
            // Sets Hearts back to zero and tags the change with "valentine_initial_reward". The
            // next command clears the completed-storage entry under the same key, so the two
            // strings must stay identical.
            commands.Add(_poolManager.Create<ResetCurrencyCommand>(CurrencyItemsHelper.FromHearts(0),
                new CurrencyDiffMetaData("valentine_initial_reward")));
            commands.Add(_poolManager.Create<ResetCompletedStorageCommand>("valentine_initial_reward"));

            commands.Add(_poolManager.Create<ResetEventMechanics>(_eventMechanics));
			// Same key that CancelActionsWithCheck uses in the ending state.
			commands.Add(_poolManager.Create<ResetAllActionsCommand>("is_valentine_event_active"));
			commands.Add(_poolManager.Create<ResetTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            commands.Add(_poolManager.Create<ResetCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            commands.Add(_poolManager.Create<ResetRewardsCommand>(_typeInfo));
            commands.Add(_poolManager.Create<ResetValentinePlanCommand>());
            commands.Add(_poolManager.Create<ResetValentineFountainManager>());
            commands.Add(_poolManager.Create<ResetLevelLosingStreakCommand>(LevelChainType.BonusValentine));

            return commands;
        }
		
        /// <summary>
        /// Switches on event music, match-3 mechanics, the HUD start button, the ad manager and the
        /// background. Run repeats these six commands, with background and ad manager in swapped
        /// order, and adds the event's remaining features on top.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToLaunchState() {
            var commands = new List<ICommand>();

            // The Main and Game music slots take the event's two tracks from config. Ending and
            // dispose deactivate exactly these two slot/track pairs.
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, _valentineConfig.BackgroundMusic, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic, 2));
            
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, true));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE, _startButtonController, true));
            // The ad manager receives two tags: its own and the Params tag. The deactivate
            // commands in later states pass only the AdManager tag.
            commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(
                _celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));
            commands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));

            return commands;
        }

        /// <summary>
        /// Re-applies everything launch enables, then activates the event's progression and HUD.
        /// This covers the Hearts currency binding, the Valentine story chain, rewards, tutorial,
        /// reminder, carousel, and the Hearts and open-event HUD resources.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToRunState() {
            var commands = new List<ICommand>();
            
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, _valentineConfig.BackgroundMusic, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic, 2));
            
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, true));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE, _startButtonController, true));
            commands.Add(_poolManager.Create<ActivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(
                _celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));
            // Binds Hearts in the Celebration group with the value 0 under the CurrencyBinding
            // tag. Last call builds the identical binding, and ending removes it by the same tag.
            commands.Add(_poolManager.Create<ActivateCurrencyBindingCommand>(new CurrencyBindingWithPriority(CurrencyGroups.Celebration,
                CurrencyItemType.Hearts, 0, _celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
            commands.Add(_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.ValentineEvent));
            commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
            commands.Add(_poolManager.Create<ActivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            // The reminder gets the celebration type both as a value and as its ToString text,
            // plus a fixed image name. Its time source is a lambda, so the timer is looked up by
            // the Timer tag each time the lambda is invoked, not when this list is built.
            commands.Add(_poolManager.Create<ActivateEventReminderCommand>(new CelebrationReminderInfo(
                _celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder), _typeInfo.CelebrationType, _typeInfo.CelebrationType.ToString(), 
                "time-event-image-fountan", () => {
                    return _complexTimersStorage.GetTimer(_celebrationTagManager.GetTag(_typeInfo, TagNames.Timer)).TimeLeft;
                })));
            commands.Add(_poolManager.Create<ActivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_HEARTS));
            commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_VALENTINE));
            
            return commands;
        }

        /// <summary>
        /// Keeps music, HUD resources, rewards, the Hearts binding and the story chain active. It
        /// switches off mechanics, the start button, background, ad manager, tutorial, reminder and
        /// carousel.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToLastCallState() {
            var commands = new List<ICommand>();
			
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, _valentineConfig.BackgroundMusic, 2));
            commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic, 2));
			
            // False here, where launch and run pass true. This is what turns off event mechanics
            // from last call onward.
            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, false));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE, _startButtonController, false));
            commands.Add(_poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
            commands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            commands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
            commands.Add(_poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_HEARTS));
            commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_VALENTINE));
            commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
            commands.Add(_poolManager.Create<ActivateCurrencyBindingCommand>(new CurrencyBindingWithPriority(CurrencyGroups.Celebration,
                CurrencyItemType.Hearts, 0, _celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
            commands.Add(_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.ValentineEvent));
            
            return commands;
        }

        /// <summary>
        /// Tears down everything run enabled and cancels pending actions keyed
        /// "is_valentine_event_active". It then queues the end window, soft-stops the Valentine
        /// story chain, and only then deactivates the two music tracks.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToEndingState() {
            var commands = new List<ICommand>();

            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, false));
            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE, _startButtonController, false));
            commands.Add(_poolManager.Create<DeactivateBackgroundCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
            commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
            commands.Add(_poolManager.Create<DeactivateChainsHolderCommand>(StoryChainType.ValentineEvent));
            commands.Add(_poolManager.Create<DeactivateCurrencyBindingCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding)));
            commands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
            commands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
            commands.Add(_poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
            commands.Add(_poolManager.Create<DeactivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_HEARTS));
            commands.Add(_poolManager.Create<DeactivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_VALENTINE));
            commands.Add(_poolManager.Create<CancelActionsWithCheck>("is_valentine_event_active"));
            commands.Add(_poolManager.Create<DeactivateCelebrationRewardsCommand>(_typeInfo));

            // The scenario is built now and handed to ExecuteScenarioCommand. It shows the end
            // window with an empty parameter dictionary, only while the HUD is the top window and
            // no level is loading. The builder also restricts it to HUD, outside a level and story
            // context, at Level5 queue priority.
            commands.Add(_poolManager.Create<ExecuteScenarioCommand>(_scenariosBuilder.New()
                .SetScenario(_poolManager.Create<ShowWindowScenario>(LogicAtomWindow.VALENTINE_END_WINDOW, new Dictionary<TypeOfParam, object>(), true))
                .AddConditions(_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD), _poolManager.Create<NoLoadingLevelCondition>())
                .OnHud()
                .OutOfLevel()
                .OnStory()
                .SetPriority(Common.Scenarios.Global.Priority.UIQueuePriority.Level5)
                .Build()));

            // Both block names come from config; the chain is stopped with respect to these two
            // blocks.
            commands.Add(_poolManager.Create<SoftStopStoryChainCommand>(StoryChainType.ValentineEvent, _valentineConfig.EndingEventBlockName,
                _valentineConfig.FinalEventBlockName));
            commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, _valentineConfig.BackgroundMusic));
            commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic));
            return commands;
        }

        /// <summary>
        /// A smaller cleanup than ending: only music, mechanics, the start button and the ad
        /// manager are switched off. Background, tutorial, reminder, carousel, currency binding and
        /// chain are left untouched here.
        /// </summary>
        protected override IEnumerable<ICommand> AddCommandsToDisposeState() {
            var commands = new List<ICommand>();

            commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, _valentineConfig.BackgroundMusic));
            commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game, _valentineConfig.BonusLevelBackgroundMusic));

            commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, false));

            commands.Add(_poolManager.Create<SetActiveEventM3ButtonState>(EventSources.HUD_START_MATCH3_VALENTINE, _startButtonController, false));
            commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
            
            return commands;
        }
    }
}
