/*
 * Sets up the Valentine celebration: the constructor registers a one-time tutorial of four gated
 * scenarios, a carousel override, a popup ad manager, tags, Hearts as the celebration currency and
 * the purchasable items, and creates the bonus match-3 mechanics with its start-button controller.
 * CreateStateManager then builds the celebration's state machine from a Valentine states factory
 * that reuses that mechanics object and controller. Every helper object, command and condition is
 * made through the pool manager. The constructor's order matters because the helper methods read
 * fields set just before them.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using Assets.scripts._ipml.Ads;
using Common;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using UnityEngine;
using Assets.scripts.Common.Tutorial;
using Assets.scripts.Common.Carousel;
using Assets.scripts.Common.PurchasableItems;
using Match3;
using Match3Museum;

namespace Assets.scripts.Common.Celebrations
{
    /// <summary>
    /// Valentine variant of BaseImprovedCelebration; it passes CelebrationType.Valentine, an empty
    /// string and "valentine_day" to the base, along with the shared services, and keeps its own
    /// copies of the services it needs.
    /// </summary>
    public class ImprovedValentineCelebration : BaseImprovedCelebration
    {
        /// <summary>
        /// Factory for nearly every object this class builds, from scenario commands and conditions
        /// to the mechanics, controller and states factory.
        /// </summary>
        private readonly IPoolManager _poolManager;

        private readonly IComplexTimersStorage _complexTimersStorage;
        /// <summary>
        /// Stores tags per celebration, keyed by CelebrationTypeInfo; the constructor and the
        /// helper methods add background, reminder, tutorial, carousel and ad-manager tags through
        /// it.
        /// </summary>
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IProgressConfig _progressConfig;
        private readonly ITutorialsAggregator _tutorialsAggregator;
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly IAdsAggregator _adsAggregator;
        private readonly ICelebrationCurrencyBindings _celebrationCurrencyBindings;
        /// <summary>
        /// Bonus-level mechanics built in the constructor and handed both to the start-button
        /// controller and to the states factory in CreateStateManager, so both work with one
        /// instance.
        /// </summary>
        private readonly IEventMechanics _m3Mechanics;
        private readonly ICarouselManager _carouselManager;
        private readonly IEventsRewardConfig _eventsRewardConfig;
        private readonly IValentineConfig _valentineConfig;
        /// <summary>
        /// Built from _m3Mechanics right after it and passed on to the states factory.
        /// </summary>
        private readonly IM3StartButtonController _startButtonController;

        /// <summary>
        /// The services are assigned to fields first, then the tutorial, carousel and ad are
        /// registered, then the mechanics, tags, currency and purchasable items.
        /// </summary>
        public ImprovedValentineCelebration(
            IPoolManager poolManager, 
            ISaveManager saveManager, 
            IGameInitializator gameInitializator, 
            IComplexTimersStorage complexTimersStorage,
            ICelebrationTagManager celebrationTagManager, 
            IResourcesConfig resourcesConfig,
            IProgressConfig progressConfig,
            ITutorialsAggregator tutorialsAggregator,
            IPurchasableItemsAggregator purchasableItemsAggregator,
            IAdsAggregator adsAggregator,
            ICelebrationCurrencyBindings celebrationCurrencyBindings,
            ICarouselManager carouselManager,
            IEventsRewardConfig eventsRewardConfig,
            IValentineConfig valentineConfig)
            : base(CelebrationType.Valentine, string.Empty, poolManager, "valentine_day", saveManager, gameInitializator,
                complexTimersStorage, celebrationTagManager, resourcesConfig)
        {
            // These assignments must run before CreateTutorial, CreateCarousel and CreateAd, which
            // read _poolManager, _progressConfig, _purchasableItemsAggregator and the other
            // fields; calling the helpers earlier would dereference null fields.
            _poolManager = poolManager;
            _complexTimersStorage = complexTimersStorage;
            _celebrationTagManager = celebrationTagManager;
            _progressConfig = progressConfig;
            _tutorialsAggregator = tutorialsAggregator;
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _adsAggregator = adsAggregator;
            _celebrationCurrencyBindings = celebrationCurrencyBindings;
            _carouselManager = carouselManager;
            _eventsRewardConfig = eventsRewardConfig;
            _valentineConfig = valentineConfig;

            // None of the three helpers reads _m3Mechanics, so it is safe for them to run before
            // the mechanics exist.
            CreateTutorial();
            CreateCarousel();
            CreateAd();
            // The mechanics use the BonusValentine level chain, the same chain the bomb and heart
            // tutorial steps check with Match3LevelCondition, so those steps fire on this
            // mechanics' levels.
            _m3Mechanics = _poolManager.Create<EventBonusMechanics>("Match3/configs/ValentineMechanicsConfig", "valentine", 
                "bonus_level_", LevelChainType.BonusValentine, "valentine_bonus_level_counter", "valentine_bonus_level_given", "m3_reward_valentine");
            // The controller is built from the mechanics created on the line above, so the order
            // of these two statements is fixed.
            _startButtonController = _poolManager.Create<ValentineM3StartButtonController>(_m3Mechanics);

            _celebrationTagManager.AddTag(CelebrationTypeInfo,TagNames.Background, new Tag("m3_background_valentine"));
            _celebrationTagManager.AddTag(CelebrationTypeInfo,TagNames.EventReminder, new Tag("valentine_2018_event_reminder"));
            // Hearts is the currency used throughout this class: the carousel, the ad manager and
            // the purchasable items all name CurrencyItemType.Hearts too.
            _celebrationCurrencyBindings.AddCelebrationCurrency(CelebrationTypeInfo,CurrencyItemType.Hearts);

            // The tutorial's buy-item condition only reads the purchasable items when its lambda
            // is called, not when it is built, so registering the items last still leaves them
            // visible to that check.
            AddPurchasableItems();
        }

        /// <summary>
        /// Combines a Valentine states factory (celebration info, the shared mechanics and
        /// start-button controller), the base Context and a transitions provider given the config's
        /// final event block name; it depends on the constructor having set both fields.
        /// </summary>
        protected override IStatesManager<CelebrationStates> CreateStateManager()
        {
            return new StatesManager<CelebrationStates>(_poolManager.Create<ValentineStatesFactory>(CelebrationTypeInfo, _m3Mechanics, _startButtonController), 
                Context, _poolManager.Create<ValentinePurchasableItemsCelebrationTransitionsProvider>(
                    CelebrationTypeInfo, Context, _valentineConfig.FinalEventBlockName));
        }

        /// <summary>
        /// Builds four ExtendedScenarios, each a TutorialCompositeScenario plus a
        /// MultiplePopupCondition, and registers them as one one-time tutorial under a single tag.
        /// </summary>
        private void CreateTutorial()
        {
            // Defaults for the initial reward: Hearts and 0, kept when the config has no usable
            // data.
            CurrencyItemType rewardType = CurrencyItemType.Hearts;
            int rewardAmount = 0;
            // The reward comes from the first level of chapter 0 of the Valentine story chain; for
            // example, if its first stage has _amountStartForComplete of 50, the player gets 50 of
            // that stage's start currency and step 2 shows "50".
            LevelProgressInfo[] infos = _progressConfig.GetLevelsInfoByChapter(StoryChainType.ValentineEvent, 0);

            // An empty chapter or a level without stages leaves the defaults, so the tutorial
            // still builds but grants 0.
            if (infos.Length > 0)
            {
                LevelProgressInfo info = infos[0];

                if (info.Stages != null && info.Stages.Count > 0)
                {
                    rewardAmount = info.Stages[0]._amountStartForComplete;
                    rewardType = info.Stages[0].RewardToStart.CurrencyType;
                }
            }

            // The first tutorial's steps in order: intro window, intro flowchart block, then a
            // pointer at the HUD Valentine button.
            var showIntroWindow = _poolManager.Create<ShowWindowScenarioCommand>(LogicAtomWindow.VALENTINE_INTRO_WINDOW, new Dictionary<TypeOfParam, object>(), true);
            var playIntro = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("ValentineDayTutorial_Intro");
            // Not closable by tap, and only HUD_OPEN_VALENTINE is enabled, so the player has to
            // open the Valentine window to continue.
            var pointOnSignInIcon = _poolManager.Create<PointOnUIElementScenarioCommand>(new TutorialStepData
            {
                useArrow = true,
                stepText = "valentine_tutorial_step1",
                isCloseWindowByTap = false,
                arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                tutorPanelPos = new Vector3(0f, -430, 0f),
                areaScale = new Vector3(40, 40, 0f),
                EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_VALENTINE),
                angle = 225,
                PrefabOverride = "ValentineTutor"
            }, LogicAtomWindow.HUD, EventSources.HUD_OPEN_VALENTINE, new List<EventSources>(), 0);

            // Grants the reward worked out above, tagged as "valentine_initial_reward"; amount is
            // 0 if the config lookup found nothing.
            var addHeartsCommand = _poolManager.Create<AddMoneyScenarioCommand>(rewardType, rewardAmount, "valentine_initial_reward");

            // rewardAmount is passed as a text parameter, so the message shows the same number
            // that the AddMoney command just granted.
            var prePointOnReceiveReward = _poolManager.Create<PrePointOnUIElementScenarioCommand>(new TutorialStepData
            {
                useArrow = true,
                stepText = "valentine_tutorial_step2",
                stepTextParams = new List<string> { rewardAmount.ToString() },
                isCloseWindowByTap = true,
                arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                tutorPanelPos = new Vector3(0f, -430, 0f),
                areaScale = new Vector3(40, 40, 0f),
                EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                angle = 225,
                PrefabOverride = "ValentineTutor"
            }, LogicAtomWindow.VALENTINE_WINDOW, EventSources.WND_CELEBRATION_CURRENCY, new List<EventSources>(), 0);

            // A one-time condition wrapping step 3: the buy-item pointer only runs when there is
            // at least one purchasable item and the first one is available and not yet bought.
            var buyPurchasableItemConditionalCommand = _poolManager.Create<ConditionalScenarioCommand>(
                new FuncOneTimeCondition(() =>
                {
                    List<ICelebrationPurchasableItem> purchasableItems = _purchasableItemsAggregator.GetPurchasableItems(CelebrationTypeInfo);
                    // The Count check comes first so an empty list never reaches the index.
                    return (purchasableItems.Count > 0 && purchasableItems[0].IsAvailableForPurchase && !purchasableItems[0].IsBought);
                }), _poolManager.Create<PrePointOnUIElementScenarioCommand>(new TutorialStepData
                {
                    useArrow = true,
                    stepText = "valentine_tutorial_step3",
                    isCloseWindowByTap = true,
                    arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                    tutorPanelPos = new Vector3(0f, 0f, 0f),
                    areaScale = new Vector3(40, 40, 0f),
                    EnabledButton = new TutorialButtonInfo(EventSources.WND_CELEBRATION_BUY_ITEM),
                    angle = 225,
                    PrefabOverride = "ValentineTutor"
                }, LogicAtomWindow.VALENTINE_WINDOW, EventSources.WND_CELEBRATION_BUY_ITEM, new List<EventSources>(), 0));

            // After the purchase step the first-task flowchart block plays, then the HUD start
            // buttons are highlighted.
            var playFirstTask = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("ValentineDay_FirstTask");
            var pointOnStartMatch3 = _poolManager.Create<PrePointOnUIElementScenarioCommand>(new TutorialStepData
            {
                stepText = "valentine_tutorial_step4",
                isCloseWindowByTap = true,
                arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                tutorPanelPos = new Vector3(0f, -430, 0f),
                areaScale = new Vector3(40, 40, 0f),
                EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                angle = 225,
                PrefabOverride = "ValentineTutor"
            }, LogicAtomWindow.HUD, EventSources.HUD_START_MATCH3_VALENTINE, new List<EventSources>(), 0);

            // Same shape as step 4 but aimed at the timer variant of the start button, with a
            // smaller 30x30 highlight area.
            var pointOnTimerStartMatch3 = _poolManager.Create<PrePointOnUIElementScenarioCommand>(new TutorialStepData
            {
                stepText = "valentine_tutorial_step5",
                isCloseWindowByTap = true,
                arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                tutorPanelPos = new Vector3(0f, -430, 0f),
                areaScale = new Vector3(30, 30, 0f),
                EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                angle = 225,
                PrefabOverride = "ValentineTutor"
            }, LogicAtomWindow.HUD, EventSources.HUD_START_MATCH3_VALENTINE_TIMER, new List<EventSources>(), 0);

            // Last step of the first tutorial; it cannot be closed by tap, and both the Valentine
            // start button and the regular HUD_START_MATCH3 button are enabled, so either one
            // moves on.
            var pointOnMatch3 = _poolManager.Create<PointOnUIElementScenarioCommand>(new TutorialStepData
            {
                useArrow = true,
                stepText = "valentine_tutorial_step6",
                isCloseWindowByTap = false,
                arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                tutorPanelPos = new Vector3(0f, -430, 0f),
                areaScale = new Vector3(40, 40, 0f),
                EnabledButton = new TutorialButtonInfo(EventSources.HUD_START_MATCH3_VALENTINE),
                AdditionalEnabledButtons = new List<TutorialButtonInfo>
                {
                    new TutorialButtonInfo(EventSources.HUD_START_MATCH3)
                },
                angle = 225,
                PrefabOverride = "ValentineTutor"
            }, LogicAtomWindow.HUD, EventSources.HUD_START_MATCH3_VALENTINE, new List<EventSources>{EventSources.HUD_START_MATCH3 }, 0);

            // The commands run in this list order, so reordering changes the tutorial's flow.
            TutorialCompositeScenario m3Tutorial = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("valentine_tutorial"),
                new List<IScenarioCommand>{
                    showIntroWindow, playIntro, pointOnSignInIcon, addHeartsCommand,
                    prePointOnReceiveReward, buyPurchasableItemConditionalCommand,
                    playFirstTask, pointOnStartMatch3, pointOnTimerStartMatch3, pointOnMatch3}
                );

            // The first tutorial only pops up with the HUD as top window, no level loading and the
            // narrative in Story state.
            ExtendedScenario m3TutorialExtended = new ExtendedScenario(m3Tutorial,
                new MultiplePopupCondition(new List<IScenarioCondition>
                {
                    _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                    _poolManager.Create<NoLoadingLevelCondition>(),
                    _poolManager.Create<global::Common.NarrativeStateCondition>(Assets.scripts.Common.States.Narrative.NarrativeStateTypes.Story)
                }));

            // Points at a board slot whose Layer2Item is bomb_04; the null check keeps empty slots
            // from matching.
            var pointOnBombElement = _poolManager.Create<PointOnMatch3ElementScenarioCommand>(
                new TutorialStepData
                {
                    stepText = "valentine_tutorial_step7",
                    isCloseWindowByTap = true,
                    arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                    autoPos = true,
                    areaScale = new Vector3(40, 40, 0f),
                    EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                    angle = 225,
                    PrefabOverride = "ValentineTutor"
                },
                EventSources.WND_TUTORIAL_BTN_CLOSE,
                new Func<ISlot, bool>((ISlot slot) => slot != null && slot.Layer2Item == ItemType.bomb_04));

            var bombElementTutorial = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("valentine_tutorial2"),
                new List<IScenarioCommand>
                {
                    pointOnBombElement
                });

            // Fires only in the match-3 window on level 1 of the BonusValentine chain, with no
            // level loading and no actions on the level.
            var bombTutorialExtended = new ExtendedScenario(bombElementTutorial,
                new MultiplePopupCondition(new List<IScenarioCondition>
                {
                    _poolManager.Create<TopWindowCondition>(LogicAtomWindow.MATCH3_WINDOW),
                    _poolManager.Create<NoLoadingLevelCondition>(),
                    _poolManager.Create<Match3LevelCondition>(LevelChainType.BonusValentine, 1),
                    _poolManager.Create<NoActionsOnLevelCondition>(),
                }));

            // Same pointer as the bomb step, but it picks a slot holding a heart.
            var pointOnHeartElement = _poolManager.Create<PointOnMatch3ElementScenarioCommand>(
                new TutorialStepData
                {
                    stepText = "valentine_tutorial_step8",
                    isCloseWindowByTap = true,
                    arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                    autoPos = true,
                    areaScale = new Vector3(40, 40, 0f),
                    EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                    angle = 225,
                    PrefabOverride = "ValentineTutor"
                },
                EventSources.WND_TUTORIAL_BTN_CLOSE,
                new Func<ISlot, bool>((ISlot slot) => slot != null && slot.Layer2Item == ItemType.heart));

            var heartElementTutorial = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("valentine_tutorial3"),
                new List<IScenarioCommand>
                {
                    pointOnHeartElement
                });

            // Same gates as the bomb tutorial plus a check that the board holds a heart, using the
            // same predicate as the pointer, so the step only runs when it has a target.
            var heartTutorialExtended = new ExtendedScenario(heartElementTutorial,
                new MultiplePopupCondition(new List<IScenarioCondition>
                {
                    _poolManager.Create<TopWindowCondition>(LogicAtomWindow.MATCH3_WINDOW),
                    _poolManager.Create<NoLoadingLevelCondition>(),
                    _poolManager.Create<Match3LevelCondition>(LevelChainType.BonusValentine, 1),
                    _poolManager.Create<NoActionsOnLevelCondition>(),
                    _poolManager.Create<ElementsOnLevelCondition>(new Func<ISlot, bool>((ISlot slot) => slot != null && slot.Layer2Item == ItemType.heart))
				}));

            // Fourth tutorial: the camera moves to the lower fountain basin, then two steps
            // highlight all four fountain tiers.
            var moveCamera = _poolManager.Create<MoveCameraToInteractiveScenarioCommand>(InteractiveObjectsNames.valentine_day_lower_basin_fountain);
            // No arrow and closable by tap; the panel is anchored to the bottom centre (anchors
            // 0.5, 0) and raised by 170.
            var pointFountainElements = _poolManager.Create<PointOnMuseumElementScenarioCommand>(new TutorialStepData
            {
                EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                useArrow = false,
                stepText = "valentine_tutorial_step9",
                isCloseWindowByTap = true,
                tutorPanelPos = new Vector3(0f, 170, 0f),
                tutorPanelAnchorMin = new Vector2(0.5f, 0f),
                tutorPanelAnchorMax = new Vector2(0.5f, 0f),
                areaScale = new Vector3(110, 110, 0f),
                PrefabOverride = "ValentineTutor"
            },
             new InteractiveObjectsNames[] {
                        InteractiveObjectsNames.valentine_day_lower_basin_fountain, InteractiveObjectsNames.valentine_day_second_tier_fountain,
                        InteractiveObjectsNames.valentine_day_third_tier_fountain, InteractiveObjectsNames.valentine_day_fourth_tier_fountain}
             );

            // Unlike the previous step this one shows an arrow, cannot be closed by tap, and sets
            // LockInteractiveTouches and AllowMapDrag to false.
            var pointFountainElementsThanks = _poolManager.Create<PointOnMuseumElementScenarioCommand>(new TutorialStepData
            {
                EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                useArrow = true,
                stepText = "valentine_tutorial_step10",
                isCloseWindowByTap = false,
                arrowOffset = new Vector3(-0.5f, 0.2f, 0f),
                tutorPanelPos = new Vector3(0f, 170, 0f),
                tutorPanelAnchorMin = new Vector2(0.5f, 0f),
                tutorPanelAnchorMax = new Vector2(0.5f, 0f),
                areaScale = new Vector3(110, 110, 0f),
                angle = 225,
                PrefabOverride = "ValentineTutor",
				LockInteractiveTouches = false,
				AllowMapDrag = false
			},
             new InteractiveObjectsNames[] {
                        InteractiveObjectsNames.valentine_day_lower_basin_fountain, InteractiveObjectsNames.valentine_day_second_tier_fountain,
                        InteractiveObjectsNames.valentine_day_third_tier_fountain, InteractiveObjectsNames.valentine_day_fourth_tier_fountain}
             );

            var tutorialCompositeScenario = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("valentine_tutorial4"),
                new List<IScenarioCommand>
                {
                    moveCamera, pointFountainElements, pointFountainElementsThanks
                });

            // Runs only on the general museum map with the HUD on top, no level loading, and all
            // four fountain tiers shown.
            var scenario = new ExtendedScenario(tutorialCompositeScenario, new MultiplePopupCondition(new List<IScenarioCondition>{
                _poolManager.Create<CurrentStoryLocationCondition>(MapNames.general_museum),
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                _poolManager.Create<NoLoadingLevelCondition>(),
                _poolManager.Create<InteractiveObjectShownCondition>(new InteractiveObjectsNames[] { InteractiveObjectsNames.valentine_day_lower_basin_fountain, InteractiveObjectsNames.valentine_day_second_tier_fountain,
                        InteractiveObjectsNames.valentine_day_third_tier_fountain, InteractiveObjectsNames.valentine_day_fourth_tier_fountain
                 })
            }));

            var valentineDay2018Tutorial = new Tag("valentine_2018_celebration_tutorial");
            // All four extended scenarios share one OneTime tutorial description, registered under
            // the celebration's full name.
            _tutorialsAggregator.AddTutorial(new TutorialDescription(valentineDay2018Tutorial, TutorialTypes.OneTime,
                new List<IExtendedScenario> { m3TutorialExtended, bombTutorialExtended, heartTutorialExtended, scenario }, CelebrationTypeInfo.FullName));
            // The same tag is also stored against the celebration as its Tutorial tag.
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Tutorial, valentineDay2018Tutorial);
        }

        /// <summary>
        /// Registers a carousel override that opens the add-hearts window, and records its
        /// shown-tag against the celebration.
        /// </summary>
        private void CreateCarousel()
        {
            var carouselShownTag = new Tag("valentine_2018_carousel_shown");

            // The carousel's reward is taken from the events reward config for this celebration.
            var carouselInfo = new CarouselInfo(carouselShownTag, LogicAtomWindow.ADD_HEARTS_WINDOW,
                                                CurrencyItemType.Hearts, _eventsRewardConfig.GetCarouselReward(CelebrationTypeInfo));

            // Registered as an override on the carousel manager instead of as a fresh carousel.
            _carouselManager.CreateOverride(carouselInfo);

            // Tagged as the celebration's Carousel so it can be found by celebration type.
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Carousel, carouselShownTag);
        }

        /// <summary>
        /// Builds an EventAdManager for this celebration type, paying in Hearts and tied to the
        /// Valentine story chain, adds it to the ads aggregator and records its tag.
        /// </summary>
        private void CreateAd()
        {
            var popupAdTag = new Tag("valentine_event_ad_manager");
            EventAdManager popupAdManager = _poolManager.Create<EventAdManager>(popupAdTag, CelebrationTypeInfo.CelebrationType,
                CurrencyItemType.Hearts, "love potions", StoryChainType.ValentineEvent);
            _adsAggregator.AddAdsManager(popupAdManager);
            // The same tag passed to the ad manager is stored as the celebration's AdManager tag.
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.AdManager, popupAdTag);
        }

        /// <summary>
        /// Registers the Valentine story chain's purchasable items for this celebration, priced in
        /// Hearts, with "_incompleted" and "_completed" as the suffixes for the two item states.
        /// </summary>
        private void AddPurchasableItems()
        {
            _purchasableItemsAggregator.AddPurchasableItems(StoryChainType.ValentineEvent, CelebrationTypeInfo, "_incompleted", "_completed", CurrencyItemType.Hearts);
        }
    }
}
