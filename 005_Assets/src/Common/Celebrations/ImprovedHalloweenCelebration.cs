/*
 * Registers the Halloween celebration. The base class receives the Halloween type, the "halloween"
 * key and shared services. The constructor then registers a tutorial, a Bats carousel, an ad
 * manager, the match-3 mechanics, background and reminder tags, a Bats currency binding and
 * purchasable items with shared managers. Several of these registrations also store a Tag against
 * CelebrationTypeInfo, so other code can look them up by celebration. CreateStateManager pairs a
 * Halloween states factory, fed the mechanics built in the constructor, with a purchasable-items
 * transitions provider.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts._ipml.Ads;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Carousel;
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Assets.scripts.Common.Tutorial;
using Match3;
using Match3Museum;

namespace Common.Celebrations
{
    public class ImprovedHalloweenCelebration : BaseImprovedCelebration
    {
        private readonly IPoolManager _poolManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IProgressConfig _progressConfig;
        private readonly ITutorialsAggregator _tutorialsAggregator;
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly ICarouselManager _carouselManager;
        private readonly IAdsAggregator _adsAggregator;
        private readonly ICelebrationCurrencyBindings _celebrationCurrencyBindings;
        private readonly IEventsRewardConfig _eventsRewardConfig;
        private readonly IHalloweenM3Mechanics _m3Mechanics;
        
        /// <summary>
        /// Every field is assigned before the Create calls below, because those helpers read
        /// _poolManager, _progressConfig, _purchasableItemsAggregator, _tutorialsAggregator,
        /// _carouselManager, _eventsRewardConfig, _adsAggregator and _celebrationTagManager.
        /// </summary>
        public ImprovedHalloweenCelebration(IPoolManager poolManager, ISaveManager saveManager,
            IGameInitializator gameInitializator, IComplexTimersStorage complexTimersStorage,
            ICelebrationTagManager celebrationTagManager, IResourcesConfig resourcesConfig, IProgressConfig progressConfig,
            ITutorialsAggregator tutorialsAggregator, IPurchasableItemsAggregator purchasableItemsAggregator,
            ICarouselManager carouselManager, IAdsAggregator adsAggregator, ICelebrationCurrencyBindings celebrationCurrencyBindings,
            IEventsRewardConfig eventsRewardConfig)
            : base(CelebrationType.Halloween, string.Empty, poolManager, "halloween", saveManager, gameInitializator,
                complexTimersStorage, celebrationTagManager, resourcesConfig)
        {
            _poolManager = poolManager;
            _celebrationTagManager = celebrationTagManager;
            _progressConfig = progressConfig;
            _tutorialsAggregator = tutorialsAggregator;
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _carouselManager = carouselManager;
            _adsAggregator = adsAggregator;
            _celebrationCurrencyBindings = celebrationCurrencyBindings;
            _eventsRewardConfig = eventsRewardConfig;

            CreateTutorial();
            CreateCarousel();
            CreateAd();
            // This is the only place the readonly _m3Mechanics is set. CreateStateManager passes
            // it to the states factory, so that method depends on this line having run first.
            _m3Mechanics = _poolManager.Create<HalloweenM3Mechanics>(CelebrationTypeInfo);

            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Background, new Tag("m3_background_halloween"));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.EventReminder, new Tag("halloween_event_reminder"));

            _celebrationCurrencyBindings.AddCelebrationCurrency(CelebrationTypeInfo, CurrencyItemType.Bats);

            AddPurchasableItems();
        }

        /// <summary>
        /// The states factory and the transitions provider both come from the pool, keyed by this
        /// celebration's CelebrationTypeInfo. The shared Context is passed to the StatesManager and
        /// to the provider.
        /// </summary>
        protected override IStatesManager<CelebrationStates> CreateStateManager()
        {
            return new StatesManager<CelebrationStates>(_poolManager.Create<HalloweenStatesFactory>(CelebrationTypeInfo, _m3Mechanics), Context,
                _poolManager.Create<PurchasableItemsCelebrationTransitionsProvider>(CelebrationTypeInfo, Context));
        }

        /// <summary>
        /// Builds a six-step auto tutorial and registers it with the tutorials aggregator. It also
        /// stores the tutorial's tag under TagNames.Tutorial for this celebration.
        /// </summary>
        private void CreateTutorial()
        {
            var currencyType = CurrencyItemType.Bats;
            // The starting amount stays 0 in two cases: chapter 0 of HalloweenEvent has no levels,
            // or its first level has no stages. Otherwise it is the first stage's
            // _amountStartForComplete. For example, a value of 50 grants 50 Bats and passes "50"
            // into the step-two text.
            var currencyStart = 0;
            var chapterInfos = _progressConfig.GetLevelsInfoByChapter(StoryChainType.HalloweenEvent, 0);
            if (chapterInfos.Length > 0)
            {
                var firstLevel = chapterInfos[0];
                if (firstLevel.Stages != null && firstLevel.Stages.Count > 0)
                {
                    currencyStart = firstLevel.Stages[0]._amountStartForComplete;
                }
            }

            var windowScenario = _poolManager.Create<ShowWindowScenarioCommand>(LogicAtomWindow.HALLOWEEN_EVENT_START_WINDOW,
                new Dictionary<TypeOfParam, object>(), true);
            var firstTutorial = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("HalloweenTutorial_Intro");

            // The first pointer cannot be dismissed by tapping. Only the HUD_OPEN_HALLOWEEN button
            // is enabled, so the player has to open the event from the HUD to continue.
            var point = _poolManager.Create<PointOnUIElementScenarioCommand>(
                new TutorialStepData
                {
                    useArrow = true,
                    stepText = "halloween_event_tutorial_step1",
                    isCloseWindowByTap = false,
                    arrowOffset = new UnityEngine.Vector3(-0.5f, 0.5f, 0),
                    tutorPanelPos = new UnityEngine.Vector3(0f, -430, 0),
                    areaScale = new UnityEngine.Vector3(40, 40, 0),
                    EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_HALLOWEEN, 0),
                    angle = 225f,
                    PrefabOverride = "HalloweenEventTutorial"
                },
                LogicAtomWindow.HUD, EventSources.HUD_OPEN_HALLOWEEN,
                new List<EventSources>(), 0);

            // The Bats grant sits between the HUD pointer and the currency pointer. The step-two
            // text shows the same currencyStart number, so the grant and the text stay in
            // agreement.
            var giveMoneyRewardScenario = _poolManager.Create<AddMoneyScenarioCommand>(currencyType, currencyStart, "halloween_event_initial_reward");

            var prePointScenario = _poolManager.Create<PrePointOnUIElementScenarioCommand>(
                new TutorialStepData
                {
                    useArrow = true,
                    stepText = "halloween_event_tutorial_step2",
                    stepTextParams = new List<string> {currencyStart.ToString()},
                    isCloseWindowByTap = true,
                    arrowOffset = new UnityEngine.Vector3(-0.5f, 0.5f, 0),
                    tutorPanelPos = new UnityEngine.Vector3(0f, -430, 0),
                    areaScale = new UnityEngine.Vector3(40, 30, 0),
                    EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE, 0),
                    angle = 225f,
                    PrefabOverride = "HalloweenEventTutorial"
                },
                LogicAtomWindow.HALLOWEEN_EVENT_WINDOW, EventSources.WND_CELEBRATION_CURRENCY,
                new List<EventSources>(), 0);

            // The lambda reads the purchasable items only when the condition is evaluated. Items
            // added by AddPurchasableItems at the end of the constructor are therefore visible to
            // it. The purchase pointer appears only if a first item exists, is available and is
            // not yet bought.
            var conditionalScenario = _poolManager.Create<ConditionalScenarioCommand>(
                new FuncOneTimeCondition(() =>
                {
                    var purchasableItems = _purchasableItemsAggregator.GetPurchasableItems(CelebrationTypeInfo);
                    return purchasableItems.Count > 0 && purchasableItems[0].IsAvailableForPurchase &&
                           !purchasableItems[0].IsBought;
                }),
                _poolManager.Create<PointOnUIElementScenarioCommand>(
                    new TutorialStepData
                    {
                        useArrow = true,
                        stepText = "halloween_event_tutorial_step3",
                        isCloseWindowByTap = true,
                        arrowOffset = new UnityEngine.Vector3(-0.5f, 0.5f, 0),
                        tutorPanelPos = new UnityEngine.Vector3(0f, 0f, 0),
                        areaScale = new UnityEngine.Vector3(50, 40, 0),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_CELEBRATION_BUY_ITEM, 0),
                        angle = 225f,
                        PrefabOverride = "HalloweenEventTutorial"
                    },
                    LogicAtomWindow.HALLOWEEN_EVENT_WINDOW, EventSources.WND_CELEBRATION_BUY_ITEM,
                    new List<EventSources>(), 0)
            );

            // The commands are listed as: start window, intro flowchart block, HUD pointer, Bats
            // grant, currency pointer, and the conditional purchase pointer.
            var scenario = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("halloween_2018_tutorial"),
                new List<IScenarioCommand>
                {
                    windowScenario,
                    firstTutorial,
                    point,
                    giveMoneyRewardScenario,
                    prePointScenario,
                    conditionalScenario
                });
            // The scenario is combined with three conditions: HUD must be the top window, no level
            // may be loading, and the narrative state must be Story.
            var extendedScenario = new ExtendedScenario(scenario, new MultiplePopupCondition(new List<IScenarioCondition>
            {
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                _poolManager.Create<NoLoadingLevelCondition>(),
                _poolManager.Create<NarrativeStateCondition>(NarrativeStateTypes.Story),
            }));

            var tag = new Tag("halloween_celebration_tutorial");
            // The tutorial is typed Auto and described with CelebrationTypeInfo.FullName.
            var tutorialDescription = new TutorialDescription(tag, TutorialTypes.Auto, new List<IExtendedScenario> {extendedScenario},
                CelebrationTypeInfo.FullName);
            _tutorialsAggregator.AddTutorial(tutorialDescription);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Tutorial, tag);
        }

        /// <summary>
        /// Sets up a carousel override for ADD_BATS_WINDOW that pays Bats, using the reward the
        /// events reward config gives for this celebration. The tag stored under TagNames.Carousel
        /// is the kind of value DeactivateCarouselCommand hands to DeactivateOverride.
        /// </summary>
        private void CreateCarousel()
        {
            var carouselTag = new Tag("halloween_2018_carousel_shown");
            var carouselInfo = new CarouselInfo(carouselTag, LogicAtomWindow.ADD_BATS_WINDOW, CurrencyItemType.Bats, _eventsRewardConfig.GetCarouselReward(CelebrationTypeInfo));
            _carouselManager.CreateOverride(carouselInfo);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Carousel, carouselTag);
        }

        /// <summary>
        /// The ad manager comes from the pool with its tag, the celebration type, Bats, the
        /// currency's name as a string and the HalloweenEvent chain. It is added to the ads
        /// aggregator, and its tag is stored under TagNames.AdManager.
        /// </summary>
        private void CreateAd()
        {
            var eventAdManagerTag = new Tag("halloween_event_ad_manager");
            var eventAdManager = _poolManager.Create<EventAdManager>(eventAdManagerTag, CelebrationTypeInfo.CelebrationType, CurrencyItemType.Bats,
                CurrencyItemType.Bats.ToString(), StoryChainType.HalloweenEvent);

            _adsAggregator.AddAdsManager(eventAdManager);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.AdManager, eventAdManagerTag);
        }

        private void AddPurchasableItems()
        {
            // Registers the HalloweenEvent chain's purchasable items for this celebration, priced
            // in Bats.
            _purchasableItemsAggregator.AddPurchasableItems(StoryChainType.HalloweenEvent,
                CelebrationTypeInfo, String.Empty, String.Empty, CurrencyItemType.Bats);
        }
    }
}
