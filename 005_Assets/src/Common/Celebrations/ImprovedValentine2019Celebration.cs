/*
 * Sets up the Valentine 2019 celebration. The constructor builds and registers its tutorial
 * scenario, currency carousel, event ad manager, match-3 mechanics and start button controller,
 * records its background and reminder tags and its Hearts2019 currency, and adds its purchasable
 * items. Each registered piece is stored with the celebration tag manager under a TagNames key for
 * this celebration's type info, so it can later be fetched by type info and tag name. The
 * mechanics and start button controller are kept for CreateStateManager, which passes them to the
 * states factory.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.Bindings;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.Carousel;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Builder;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.States;
using Assets.scripts.Common.Tutorial;
using Assets.scripts._ipml.Ads;
using Match3;
using Match3Museum;
using UnityEngine;

namespace Common.Celebrations
{
    public class ImprovedValentine2019Celebration : BaseImprovedCelebration
    {
        private readonly IPoolManager _poolManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly ITutorialsAggregator _tutorialsAggregator;
        private readonly IProgressConfig _progressConfig;
        private readonly IScenariosBuilder _scenariosBuilder;
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly ICarouselManager _carouselManager;
        private readonly IAdsAggregator _adsAggregator;
        private readonly IEventsRewardConfig _eventsRewardConfig;
        private readonly IM3StartButtonController _startButtonController;
        private readonly IActivatedM3Mechanics _m3Mechanics;

        public ImprovedValentine2019Celebration(IPoolManager poolManager, ISaveManager saveManager, IGameInitializator gameInitializator,
            IComplexTimersStorage complexTimersStorage, ICelebrationTagManager celebrationTagManager, IResourcesConfig resourcesConfig, ICelebrationCurrencyBindings celebrationCurrencyBindings,
            ITutorialsAggregator tutorialsAggregator, IProgressConfig progressConfig, IScenariosBuilder scenariosBuilder,
            IPurchasableItemsAggregator purchasableItemsAggregator, ICarouselManager carouselManager, IAdsAggregator adsAggregator, IEventsRewardConfig eventsRewardConfig)
            : base(CelebrationType.Valentine2019, string.Empty, poolManager, "valentine2019",
                saveManager, gameInitializator, complexTimersStorage, celebrationTagManager, resourcesConfig)
        {
            _poolManager = poolManager;
            _celebrationTagManager = celebrationTagManager;
            _tutorialsAggregator = tutorialsAggregator;
            _progressConfig = progressConfig;
            _scenariosBuilder = scenariosBuilder;
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _carouselManager = carouselManager;
            _adsAggregator = adsAggregator;
            _eventsRewardConfig = eventsRewardConfig;

            // The three helpers read the fields assigned above, so these calls must stay after the
            // assignments.
            CreateTutorial();
            CreateCarousel();
            CreateAd();

            // The mechanics are built from a config path and a reward id. Together with the start
            // button controller they are only stored here, for later use by CreateStateManager.
            _m3Mechanics =
                _poolManager.Create<BaseActivatedM3Mechanics>("Match3/configs/Valentine2019MechanicsConfig", "m3_reward_valentine2019");
            _startButtonController = _poolManager.Create<DefaultM3StartButtonController>();

            // Stores the background and event reminder tags under this celebration's type info so
            // they can be looked up by TagNames key.
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Background, new Tag("m3_background_valentine2019"));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.EventReminder, new Tag("valentine2019_event_reminder"));
            celebrationCurrencyBindings.AddCelebrationCurrency(CelebrationTypeInfo, CurrencyItemType.Hearts2019);

            AddPurchasableItems();
        }

        /// <summary>
        /// Builds a new states manager on each call from three parts: a Valentine2019 states
        /// factory given the type info, mechanics and start button controller; the base Context;
        /// and a purchasable-items transitions provider.
        /// </summary>
        protected override IStatesManager<CelebrationStates> CreateStateManager()
        {
            return new StatesManager<CelebrationStates>(_poolManager.Create<Valentine2019StatesFactory>(CelebrationTypeInfo, _m3Mechanics, _startButtonController), Context,
                _poolManager.Create<PurchasableItemsCelebrationTransitionsProvider>(CelebrationTypeInfo, Context));
        }

        /// <summary>
        /// Builds the six-step tutorial scenario and registers it as a PreInGame tutorial under its
        /// own tag. The steps run as: intro window, flowchart block, arrow at the HUD button,
        /// starting currency grant, arrow in the event window, then an optional store hint.
        /// </summary>
        private void CreateTutorial()
        {
            CurrencyItemType currency = CurrencyItemType.Hearts2019;
            // The starting reward is the _amountStartForComplete of the first stage of the first
            // level in chapter 0 of the Valentine2019Event chain. It stays 0 when there are no
            // levels or the first level has no stages. For example, a value of 50 grants 50
            // Hearts2019 and fills the step 2 text parameter with "50".
            int amount = 0;
            LevelProgressInfo[] levelsProgressInfo = _progressConfig.GetLevelsInfoByChapter(StoryChainType.Valentine2019Event, 0);
            if (levelsProgressInfo.Length > 0)
            {
                LevelProgressInfo levelProgressInfo = levelsProgressInfo[0];
                if (levelProgressInfo.Stages != null && levelProgressInfo.Stages.Count > 0)
                    amount = levelProgressInfo.Stages[0]._amountStartForComplete;
            }

            IScenarioCommand showIntroCommand = _poolManager.Create<ShowWindowScenarioCommand>(LogicAtomWindow.VALENTINE_2019_START_WINDOW, new Dictionary<TypeOfParam, object>(), true);
            IScenarioCommand playFlowchartCommand = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("Valetine_2019_Intro");
            IScenarioCommand showHUDCommand = _poolManager.Create<PointOnUIElementScenarioCommand>(
                new TutorialStepData
                {
                    useArrow = true,
                    stepText = "valentine2019_event_tutorial_step1",
                    isCloseWindowByTap = false,
                    arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                    tutorPanelPos = new Vector3(0f, -430f, 0f),
                    areaScale = new Vector3(40f, 40f, 0f),
                    EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_VALENTINE2019),
                    angle = 225f,
                    PrefabOverride = "Valentine2019EventTutorial"
                },
                LogicAtomWindow.HUD, EventSources.HUD_OPEN_VALENTINE2019, new List<EventSources>(), 0);

            // Grants the amount between the HUD step and the step 2 window step, whose text shows
            // the same number.
            IScenarioCommand giveRewardCommand = _poolManager.Create<AddMoneyScenarioCommand>(currency, amount, "valentine2019_event_initial_reward");

            // Unlike the HUD step, this one closes on a tap and enables the tutorial close button
            // while pointing into the Valentine window.
            IScenarioCommand showWindowCommand = _poolManager.Create<PrePointOnUIElementScenarioCommand>(
                new TutorialStepData
                {
                    useArrow = true,
                    stepText = "valentine2019_event_tutorial_step2",
                    stepTextParams = new List<string> { amount.ToString() },
                    isCloseWindowByTap = true,
                    arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                    tutorPanelPos = new Vector3(0f, -430f, 0f),
                    areaScale = new Vector3(40f, 30f, 0f),
                    EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
                    angle = 225f,
                    PrefabOverride = "Valentine2019EventTutorial"
                },
                LogicAtomWindow.VALENTINE_2019_WINDOW, EventSources.WND_CELEBRATION_CURRENCY, new List<EventSources>(), 0);

            // The store hint is shown only if the first purchasable item for this celebration
            // exists, is available for purchase and is not yet bought. The lambda is not evaluated
            // here; the condition calls it later.
            IScenarioCommand showStoreCondition = _poolManager.Create<ConditionalScenarioCommand>(new FuncOneTimeCondition(() =>
            {
                List<ICelebrationPurchasableItem> purchasableItems = _purchasableItemsAggregator.GetPurchasableItems(CelebrationTypeInfo);
                return purchasableItems.Count > 0 && purchasableItems[0].IsAvailableForPurchase && !purchasableItems[0].IsBought;
            }), _poolManager.Create<PointOnUIElementScenarioCommand>(
                    new TutorialStepData
                    {
                        useArrow = true,
                        stepText = "valentine2019_event_tutorial_step3",
                        isCloseWindowByTap = false,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                        tutorPanelPos = new Vector3(0f, 0f, 0f),
                        areaScale = new Vector3(50f, 40f, 0f),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_CELEBRATION_BUY_ITEM),
                        angle = 225f,
                        PrefabOverride = "Valentine2019EventTutorial",
                    },
                    LogicAtomWindow.VALENTINE_2019_WINDOW, EventSources.WND_CELEBRATION_BUY_ITEM, new List<EventSources>(), 0));

            // Puts the six commands, in this order, into one composite tutorial scenario.
            IExtendedScenario tutorialScenario = _scenariosBuilder.New()
                .SetId("valentine_2019_tutorial")
                .AddCommands(showIntroCommand, playFlowchartCommand, showHUDCommand, giveRewardCommand, showWindowCommand, showStoreCondition)
                .SetType(ScenariosBuilderType.CompositeTutorial).OnHud().OutOfLevel().OnStory().Build();

            // The same tag identifies the tutorial in the aggregator and, under TagNames.Tutorial,
            // in the tag manager.
            var tutorialTag = new Tag("valentine2019_celebration_tutorial");
            _tutorialsAggregator.AddTutorial(new TutorialDescription(tutorialTag, TutorialTypes.PreInGame, new List<IExtendedScenario> { tutorialScenario }, CelebrationTypeInfo.FullName));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Tutorial, tutorialTag);
        }

        /// <summary>
        /// Overrides the carousel for Hearts2019 with the add-hearts window and the reward from the
        /// events reward config, then records the carousel tag for this celebration.
        /// </summary>
        private void CreateCarousel()
        {
            Tag tag = new Tag("valentine_2019_carousel_shown");
            var carouselInfo = new CarouselInfo(tag, LogicAtomWindow.ADD_HEARTS_2019_WINDOW, CurrencyItemType.Hearts2019, _eventsRewardConfig.GetCarouselReward(CelebrationTypeInfo));
            _carouselManager.CreateOverride(carouselInfo);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Carousel, tag);
        }

        /// <summary>
        /// Creates an event ad manager bound to this celebration type, the Hearts2019 currency,
        /// that currency's enum name as a string, and the Valentine2019Event chain. It is added to
        /// the ads aggregator and its tag is recorded.
        /// </summary>
        private void CreateAd()
        {
            Tag tag = new Tag("valentine2019_event_ad_manager");
            var adManager = _poolManager.Create<EventAdManager>(tag, CelebrationTypeInfo.CelebrationType, CurrencyItemType.Hearts2019, CurrencyItemType.Hearts2019.ToString(), StoryChainType.Valentine2019Event);
            _adsAggregator.AddAdsManager(adManager);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.AdManager, tag);
        }

        /// <summary>
        /// Registers the celebration's purchasable items for the Valentine2019Event chain with
        /// Hearts2019 as the currency. These are the items the store hint condition in
        /// CreateTutorial reads.
        /// </summary>
        private void AddPurchasableItems()
        {
            _purchasableItemsAggregator.AddPurchasableItems(StoryChainType.Valentine2019Event, CelebrationTypeInfo, string.Empty,
                string.Empty, CurrencyItemType.Hearts2019);
        }
    }
}
