/*
 * Sets up the JurassicHall celebration. Its constructor builds a story tutorial, a DinoEggs
 * carousel override, an event ad manager and a bonus match-3 mechanics object with its
 * start-button controller. It then registers UI tags and the DinoEggs celebration currency, and
 * adds purchasable items for the JurassicHallEvent story chain. The tutorial, carousel and ad
 * pieces are handed to shared aggregators or managers, and their tags are recorded against
 * CelebrationTypeInfo in the celebration tag manager. CreateStateManager reuses the mechanics and
 * start-button controller created here. The tutorial reads the progress config to find the
 * DinoEggs amount it grants.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using Assets.scripts.Common.Tutorial;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.Carousel;
using UnityEngine;
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts._ipml.Ads;
using Assets.scripts.Common.Bindings;
using Match3;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.States.Narrative;
using Match3Museum;
using System;

namespace Common.Celebrations
{
    /// <summary>
    /// Celebration for the JurassicHall event, built on BaseImprovedCelebration. All setup happens
    /// in the constructor.
    /// </summary>
    public class JurassicHallCelebration : BaseImprovedCelebration
    {
        /// <summary>
        /// Creates every tutorial command, condition, ad manager, mechanics object and state
        /// factory in this class.
        /// </summary>
        private readonly IPoolManager _poolManager;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly ICelebrationTagManager _celebrationTagManager;
        /// <summary>
        /// Read only in CreateTutorial, to find the first stage's start reward for chapter 0 of
        /// JurassicHallEvent.
        /// </summary>
        private readonly IProgressConfig _progressConfig;
        private readonly ITutorialsAggregator _tutorialsAggregator;
        /// <summary>
        /// Used in the constructor to register items. A tutorial condition also queries it later,
        /// when the scenario runs, to decide whether to point at the first item.
        /// </summary>
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly ICarouselManager _carouselManager;
        private readonly IAdsAggregator _adsAggregator;
        private readonly ICelebrationCurrencyBindings _celebrationCurrencyBindings;
        /// <summary>
        /// Supplies the carousel reward for this celebration's CelebrationTypeInfo.
        /// </summary>
        private readonly IEventsRewardConfig _eventsRewardConfig;

        /// <summary>
        /// Mechanics for the BonusDino level chain. It is created after the tutorial, carousel and
        /// ad, and is later passed to both the start-button controller and the states factory.
        /// </summary>
        private readonly IEventMechanics _m3Mechanics;
        /// <summary>
        /// Built from _m3Mechanics, so it can only be created once that field is set.
        /// </summary>
        private readonly IM3StartButtonController _startButtonController;
        
        /// <summary>
        /// The order matters. Fields are assigned first because CreateTutorial, CreateCarousel and
        /// CreateAd read them, and _m3Mechanics must exist before _startButtonController is built
        /// from it.
        /// </summary>
        public JurassicHallCelebration(IPoolManager poolManager,
            ISaveManager saveManager,
            IGameInitializator gameInitializator,
            IComplexTimersStorage complexTimersStorage,
            ICelebrationTagManager celebrationTagManager,
            IResourcesConfig resourcesConfig,
            IProgressConfig progressConfig,
            ITutorialsAggregator tutorialsAggregator,
            IPurchasableItemsAggregator purchasableItemsAggregator,
            ICarouselManager carouselManager,
            IAdsAggregator adsAggregator,
            ICelebrationCurrencyBindings celebrationCurrencyBindings,
            IEventsRewardConfig eventsRewardConfig)
            : base(CelebrationType.JurassicHall, string.Empty, poolManager, "jurassic_hall", saveManager, gameInitializator, complexTimersStorage, celebrationTagManager, resourcesConfig)
        {
            // These assignments must come before the Create calls below, which read the fields.
            _poolManager = poolManager;
            _complexTimersStorage = complexTimersStorage;
            _celebrationTagManager = celebrationTagManager;
            _progressConfig = progressConfig;
            _tutorialsAggregator = tutorialsAggregator;
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _carouselManager = carouselManager;
            _adsAggregator = adsAggregator;
            _celebrationCurrencyBindings = celebrationCurrencyBindings;
            _eventsRewardConfig = eventsRewardConfig;
            
            //<common_stuff>
            CreateTutorial();
            // Registers a DinoEggs carousel override and records its shown tag.
            CreateCarousel();
            // Registers an EventAdManager for DinoEggs with the ads aggregator.
            CreateAd();
            
            // Created from the DinoMechanicsConfig resource for the BonusDino chain. The string
            // arguments are passed through as given.
            _m3Mechanics = _poolManager.Create<EventBonusMechanics>("Match3/configs/DinoMechanicsConfig", "jurassic_hall", "dino_level_", 
                LevelChainType.BonusDino, "dino_bonus_level_counter", "dino_bonus_level_given", "m3_reward_dino");

            // The controller is built from the same mechanics instance that the states factory
            // receives later.
            _startButtonController = _poolManager.Create<ValentineM3StartButtonController>(_m3Mechanics);
            
            // Background and event-reminder tags are keyed by CelebrationTypeInfo, like the
            // tutorial, carousel and ad-manager tags added in the Create methods.
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Background, new Tag("m3_background_jurassic_hall"));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.EventReminder, new Tag("jurassic_hall_event_reminder"));

            // Marks DinoEggs as this celebration's currency, the same currency used by the
            // tutorial reward, carousel, ad manager and purchasable items.
            _celebrationCurrencyBindings.AddCelebrationCurrency(CelebrationTypeInfo, CurrencyItemType.DinoEggs);
            //</common_stuff>
            
            AddPurchasableItems();
        }
        
       
        #region creates

        /// <summary>
        /// The state manager combines a JurassicHallStatesFactory, the base Context and a
        /// purchasable-items transitions provider. It reads _m3Mechanics and
        /// _startButtonController, which are assigned only in this class's constructor body.
        /// </summary>
        protected override IStatesManager<CelebrationStates> CreateStateManager()
        {
            return new StatesManager<CelebrationStates>(_poolManager.Create<JurassicHallStatesFactory>(CelebrationTypeInfo, _m3Mechanics,
                _startButtonController), Context, 
                _poolManager.Create<PurchasableItemsCelebrationTransitionsProvider>(CelebrationTypeInfo, Context));
        }

        /// <summary>
        /// Builds three tutorial scenarios, wraps each in popup conditions and registers them as
        /// one story tutorial. The first scenario teaches the HUD and event window, the second and
        /// third point at dino slots on the first BonusDino level.
        /// </summary>
        private void CreateTutorial()
        {
            CurrencyItemType currency = CurrencyItemType.DinoEggs;

            // Starts at 0 and stays 0 unless chapter 0 has a level whose Stages list is non-empty.
            // In that case both the granted DinoEggs and the number shown in step 2 are 0.
            var initialReward = 0;
            // Only the first level of chapter 0 and its first stage are read. Example: if that
            // stage's _amountStartForComplete is 50, addMoney grants 50 DinoEggs and step 2's text
            // gets the parameter "50".
            var progressInfo = _progressConfig.GetLevelsInfoByChapter(StoryChainType.JurassicHallEvent, 0);
            if (progressInfo.Length > 0)
            {
                var info = progressInfo[0];
                // Guards against a null or empty Stages list before indexing [0].
                if (info.Stages != null && info.Stages.Count > 0)
                {
                    initialReward = info.Stages[0]._amountStartForComplete;
                }
            }
          
            





            //now create tutorial itself
            IScenarioCommand commandShowIntroWindow =
                _poolManager.Create<ShowWindowScenarioCommand>(LogicAtomWindow.JURASSIC_HALL_START_WINDOW,
                    new Dictionary<TypeOfParam, object>(), true);

            // Plays the DinoTutorial_Intro flowchart block after the intro window command in the
            // scenario list.
            IScenarioCommand commandPlayIntroDialog =
                _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("DinoTutorial_Intro");

            // Points at the HUD button that opens the event. Only HUD_OPEN_JURASSIC is enabled,
            // and the tap-to-close flag is false.
            IScenarioCommand commandPointOnButtonInHud =
                _poolManager.Create<PointOnUIElementScenarioCommand>(
                    new TutorialStepData
                    {
                        stepText = "jurassic_hall_tutorial_step1",
                        useArrow = true,
                        isCloseWindowByTap = false,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                        tutorPanelPos = new Vector3(0.0f, -430.0f, 0.0f),
                        areaScale = new Vector3(40.0f, 40.0f, 0.0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_JURASSIC),
                        angle = 225.0f,
                        PrefabOverride = "JurassicHallTutor3"
                    },
                    LogicAtomWindow.HUD, EventSources.HUD_OPEN_JURASSIC, new List<EventSources>(), 0);

            // Grants the DinoEggs amount computed above.
            IScenarioCommand addMoney =
                _poolManager.Create<AddMoneyScenarioCommand>(currency, initialReward, "jurassic_hall_initial_reward");

            // Points at the celebration currency in the event window. The step text takes
            // initialReward as its parameter, so the message matches the amount just granted.
            IScenarioCommand pointOnCurrencyWindow = _poolManager.Create<PrePointOnUIElementScenarioCommand>(
                new TutorialStepData
                {
                    stepText = "jurassic_hall_tutorial_step2",
                    stepTextParams = new List<string>() { initialReward.ToString() },
                    useArrow = true,
                    isCloseWindowByTap = true,
                    arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                    tutorPanelPos = new Vector3(0.0f, -430.0f, 0.0f),
                    areaScale = new Vector3(40.0f, 30.0f, 0.0f),
                    EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                    angle = 225.0f,
                    PrefabOverride = "JurassicHallTutor3"
                }, LogicAtomWindow.JURASSIC_HALL_EVENT_WINDOW,
                EventSources.WND_CELEBRATION_CURRENCY, new List<EventSources>(), 0);
           
            // Guarded step. The condition looks only at the first purchasable item: it is true
            // when the list is non-empty and that item is available and not bought. An empty list
            // or an already-bought first item makes it false.
            IScenarioCommand pointOnFirstAvailableItem = _poolManager.Create<ConditionalScenarioCommand>(
                new FuncOneTimeCondition(() =>
                {
                    // The item list is fetched when the condition is evaluated, not when the
                    // tutorial is built.
                    List<ICelebrationPurchasableItem> items = _purchasableItemsAggregator.GetPurchasableItems(CelebrationTypeInfo);
                    return items.Count > 0 && items[0].IsAvailableForPurchase && !items[0].IsBought;
                }), 
                _poolManager.Create<PrePointOnUIElementScenarioCommand>(
                    new TutorialStepData
                    {
                        stepText = "jurassic_hall_tutorial_step3",
                        useArrow = true,
                        isCloseWindowByTap = true,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                        tutorPanelPos = new Vector3(0.0f, 0.0f, 0.0f),
                        areaScale = new Vector3(40.0f, 40.0f, 0.0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_CELEBRATION_BUY_ITEM),
                        angle = 225.0f,
                        PrefabOverride = "JurassicHallTutor3"
                    }, LogicAtomWindow.JURASSIC_HALL_EVENT_WINDOW,
                    EventSources.WND_CELEBRATION_BUY_ITEM, new List<EventSources>(), 0));

            // Plays the DinoTutorial_FirstTask flowchart block after the purchase step.
            IScenarioCommand commandPlayTaskDialog =
                _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("DinoTutorial_FirstTask");

            // Steps 4 and 5 point at the match-3 start button and its timer in the HUD. Both close
            // through WND_TUTORIAL_BTN_CLOSE.
            IScenarioCommand pointOnStartJurassicLevel =
                _poolManager.Create<PrePointOnUIElementScenarioCommand>(
                    new TutorialStepData
                    {
                        stepText = "jurassic_hall_tutorial_step4",
                        isCloseWindowByTap = true,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                        tutorPanelPos = new Vector3(0.0f, -430.0f, 0.0f),
                        areaScale = new Vector3(40.0f, 40.0f, 0.0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                        angle = 225.0f,
                        PrefabOverride = "JurassicHallTutor2"
                    },
                    LogicAtomWindow.HUD, EventSources.HUD_START_MATCH3_JURASSIC_HALL, new List<EventSources>(), 0);

            IScenarioCommand pointToTimerJurassicInHUD =
                _poolManager.Create<PrePointOnUIElementScenarioCommand>(
                    new TutorialStepData
                    {
                        stepText = "jurassic_hall_tutorial_step5",
                        isCloseWindowByTap = true,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                        tutorPanelPos = new Vector3(0.0f, -430.0f, 0.0f),
                        areaScale = new Vector3(30.0f, 30.0f, 0.0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                        angle = 225.0f,
                        PrefabOverride = "JurassicHallTutor1"
                    },
                    LogicAtomWindow.HUD, EventSources.HUD_START_MATCH3_JURASSIC_HALL_TIMER, new List<EventSources>(), 0);

            // Last step of the first scenario. It enables both the JurassicHall start button and
            // the regular HUD_START_MATCH3 button, and also passes HUD_START_MATCH3 in the
            // event-source list.
            IScenarioCommand commandPointOnJurassicMatch3WindowButton =
                _poolManager.Create<PointOnUIElementScenarioCommand>(
                    new TutorialStepData
                    {
                        stepText = "jurassic_hall_tutorial_step6",
                        useArrow = true,
                        isCloseWindowByTap = false,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                        tutorPanelPos = new Vector3(0.0f, -430.0f, 0.0f),
                        areaScale = new Vector3(40.0f, 40.0f, 0.0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.HUD_START_MATCH3_JURASSIC_HALL),
                        AdditionalEnabledButtons = new List<TutorialButtonInfo>()
                        {
                            new TutorialButtonInfo(EventSources.HUD_START_MATCH3)
                        },
                        angle = 225.0f,
                        PrefabOverride = "JurassicHallTutor1"
                    }, LogicAtomWindow.HUD, EventSources.HUD_START_MATCH3_JURASSIC_HALL, new List<EventSources> { EventSources.HUD_START_MATCH3 }, 0);



            // The command order in this list is the order the steps appear in: intro, HUD pointer,
            // reward, currency, purchase, task dialog, then the start-button pointers.
            IScenario scenario1 = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("jurassic_hall_2018_tutorial"),
                new List<IScenarioCommand>()
                {
                    commandShowIntroWindow,
                    commandPlayIntroDialog,
                    commandPointOnButtonInHud,
                    addMoney,
                    pointOnCurrencyWindow,
                    pointOnFirstAvailableItem,
                    commandPlayTaskDialog,
                    pointOnStartJurassicLevel,
                    pointToTimerJurassicInHUD,
                    commandPointOnJurassicMatch3WindowButton
                });

            // The first scenario requires all three conditions: the HUD is the top window, no
            // level is loading, and the narrative is in Story state.
            var firstScenario = new ExtendedScenario(scenario1, new MultiplePopupCondition(new List<IScenarioCondition>
            {
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                _poolManager.Create<NoLoadingLevelCondition>(),
                _poolManager.Create<NarrativeStateCondition>(NarrativeStateTypes.Story)
            }));
            
            // Points at a match-3 slot whose Layer2Item is a dino, with input allowed. Null slots
            // are rejected by the predicate before Layer2Item is read.
            IScenarioCommand commandPointToJurassicTutorSlot =
                _poolManager.Create<PointOnMatch3ElementScenarioCommand>(new TutorialStepData
                    {
                        stepText = "jurassic_hall_tutorial_step7",
                        isCloseWindowByTap = true,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                        autoPos = true,
                        allowInput = true,
                        areaScale = new Vector3(70f, 40f, 0f),
                        areaOffset = new Vector3(2.5f, 0.5f, 0f),
                        tutorPanelPos = new Vector3(0.0f, -430.0f, 0.0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                        angle = 225.0f,
                        PrefabOverride = "JurassicHallTutor4"
                    },
                    EventSources.WND_TUTORIAL_BTN_CLOSE, 
                    new Func<ISlot, bool>(slot => slot != null && slot.Layer2Item == ItemType.dino));

            // Each later scenario holds a single pointing command under its own ScenarioId.
            IScenario scenario2 = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("jurassic_hall_2018_tutorial2"),
                new List<IScenarioCommand>
                {
                    commandPointToJurassicTutorSlot
                });
            
            // The second scenario runs only in the match-3 window on BonusDino level 1, while
            // nothing is loading and no actions have been made on the level.
            var secondScenario = new ExtendedScenario(scenario2, new MultiplePopupCondition(new List<IScenarioCondition>
            {
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.MATCH3_WINDOW),
                _poolManager.Create<NoLoadingLevelCondition>(),
                _poolManager.Create<Match3LevelCondition>(LevelChainType.BonusDino, 1),
                _poolManager.Create<NoActionsOnLevelCondition>()
            }));
            
            // Same dino-slot predicate as step 7, but without allowInput or the area offset, and
            // with a smaller highlighted area.
            IScenarioCommand commandPointToItem2 =
                _poolManager.Create<PointOnMatch3ElementScenarioCommand>(new TutorialStepData
                    {
                        stepText = "jurassic_hall_tutorial_step8", 
                        isCloseWindowByTap = true,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0.0f),
                        autoPos = true,
                        areaScale = new Vector3(40f, 40f, 0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                        angle = 225.0f,
                        PrefabOverride = "JurassicHallTutor4"
                    },
                    EventSources.WND_TUTORIAL_BTN_CLOSE, new Func<ISlot, bool>(slot => slot != null && slot.Layer2Item == ItemType.dino));

            IScenario scenario3 = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("jurassic_hall_2018_tutorial3"),
                new List<IScenarioCommand>
                {
                    commandPointToItem2
                });

            // The third scenario has the same gates as the second plus DinoMovedCondition.
            var thirdScenario = new ExtendedScenario(scenario3, new MultiplePopupCondition(new List<IScenarioCondition>
            {
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.MATCH3_WINDOW),
                _poolManager.Create<NoLoadingLevelCondition>(),
                _poolManager.Create<Match3LevelCondition>(LevelChainType.BonusDino, 1),
                _poolManager.Create<NoActionsOnLevelCondition>(),
                _poolManager.Create<DinoMovedCondition>()
            }));
            
            // Groups the three scenarios in this order under one tag and TutorialTypes.Story,
            // keyed by CelebrationTypeInfo.FullName.
            var description = new TutorialDescription(new Tag("jurassic_hall_celebration_tutorial"), TutorialTypes.Story, 
                new List<IExtendedScenario> {firstScenario, secondScenario, thirdScenario}, CelebrationTypeInfo.FullName);
            
            // The tutorial is handed to the shared aggregator. The tag below lets celebration code
            // find it by TagNames.Tutorial.
            _tutorialsAggregator.AddTutorial(description);
            
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Tutorial, description.Tag);
        }

        /// <summary>
        /// Registers a carousel override for the DinoEggs add-currency window, with the reward
        /// taken from the events reward config.
        /// </summary>
        private void CreateCarousel()
        {
            // The same tag is given to the carousel info and recorded as this celebration's
            // Carousel tag, so both refer to the same carousel.
            var windowCurrencyShownTag = new Tag("jurassic_hall_2018_carousel_shown");

            var info = new CarouselInfo(windowCurrencyShownTag, LogicAtomWindow.ADD_DINO_CURRENCY_WINDOW,
                CurrencyItemType.DinoEggs, _eventsRewardConfig.GetCarouselReward(CelebrationTypeInfo));
            // The override is built from this celebration's CarouselInfo.
            _carouselManager.CreateOverride(info);

            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Carousel, windowCurrencyShownTag);
        }
        
        /// <summary>
        /// Creates an EventAdManager for DinoEggs on the JurassicHallEvent chain, registers it with
        /// the ads aggregator and records its tag.
        /// </summary>
        private void CreateAd()
        {
			var tag = new Tag("jurassic_hall_event_ad_manager");
            // DinoEggs is passed both as the currency enum and as its ToString() name.
            var eventAd = _poolManager.Create<EventAdManager>(tag, CelebrationTypeInfo.CelebrationType, 
                CurrencyItemType.DinoEggs, CurrencyItemType.DinoEggs.ToString(), StoryChainType.JurassicHallEvent);

            // The tag below uses the same Tag instance given to the ad manager, so the two match.
            _adsAggregator.AddAdsManager(eventAd);

            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.AdManager, tag);
        }

        /// <summary>
        /// Called last in the constructor, after the tutorial whose purchase step checks these
        /// items.
        /// </summary>
        private void AddPurchasableItems()
        {
            // Items come from the JurassicHallEvent chain and are priced in DinoEggs. The two
            // empty strings are passed as given.
            _purchasableItemsAggregator.AddPurchasableItems(StoryChainType.JurassicHallEvent, CelebrationTypeInfo,
                string.Empty, string.Empty, CurrencyItemType.DinoEggs);
        }
        #endregion
    }
}
