using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts._ipml.Audio.Music;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Gallery.Floors;
using Assets.scripts._ipml.Ads;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.Carousel;
using Assets.scripts.Common.HUD;
using Assets.scripts.Common.NewItemsNotifications;
using Assets.scripts.Common.ResourcesManager;
using Assets.scripts.Common.Rewards;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Locks;
using Assets.scripts.Common.Scenarios.Tutorial;
using Assets.scripts.Common.States.Narrative;
using Assets.scripts.Common.Tablet;
using Assets.scripts.Common.Tutorial;
using Assets.scripts.Common.UnlockableContent;
using CalveVel.Helpers.Http;
using Common;
using CSA;
using Common.Scenarios.Global.Sorting.Groups;
using Common.Tutorial;
using LocalizationSystem;
using LocalizationSystem.CultureGetters;
using LocalizationSystem.CultureSellectors;
using Match3;
using UnityEngine;
using WelriNex;
using Zenject;

namespace Match3Museum
{
    /// <summary>
    /// The scene's composition root: binds every service of the game in the build. Services that
    /// subscribe in their constructor are NonLazy, so they are there before the boot.
    /// </summary>
    public class GameInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IGameLoop>().FromInstance(GetComponent<GameLoop>());
            Container.BindInterfacesTo<ApplicationBehaviour>().FromInstance(FindObjectOfType<ApplicationBehaviour>());
            Container.Bind<IPoolManager>().To<PoolManager>().AsSingle();
            Container.Bind<ILoaderManager>().To<LoaderManager>().AsSingle();
            Container.Bind<ISaveManager>().To<SaveManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<GameInitializator>().AsSingle().NonLazy();
            Container.Bind<IWebClient>().To<WebClient>().AsSingle();
            Container.Bind<IServerTimeLoader>().To<ServerTimeLoader>().AsSingle();
            Container.Bind<IServerVariablesLoader>().To<ServerVariablesLoader>().AsSingle().NonLazy();
            Container.BindInterfacesTo<PushNotificationManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<SoomlaManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<GDPRManager>().AsSingle();
            Container.BindInterfacesTo<PlatformConsts>().AsSingle();
            Container.BindInterfacesTo<AppleReviewUtils>().AsSingle();
            Container.Bind<XSFHttpConsts>().AsSingle();
            Container.BindInterfacesTo<XSFHttpUploader>().AsSingle();
            Container.BindInterfacesTo<CsaPackSender>().AsSingle();
            Container.BindInterfacesTo<CsaPacksControllerContainer>().AsSingle().NonLazy();

            Container.Bind<IPlatformCultureNamesGetter>().To<WindowsNamesGetter>().AsSingle();
            Container.BindInterfacesTo<NamesGetterComposite>().AsSingle();
            Container.BindInterfacesTo<CultureNameCorrector>().AsSingle();
            Container.BindInterfacesTo<CultureNameResolver>().AsSingle();
            Container.BindInterfacesTo<SystemCultureGetter>().AsSingle();
            Container.BindInterfacesTo<NearestFamlilyStrategy>().AsSingle();
            Container.BindInterfacesTo<CultureResolver>().AsSingle();
            Container.BindInterfacesTo<ResourcesRepo>().AsSingle();
            Container.BindInterfacesTo<UnescapeFormatter>().AsSingle();
            Container.BindInterfacesTo<LocalizationManager>().AsSingle().NonLazy();

            Container.Bind<IUIRoot>().FromInstance(FindObjectOfType<UIRoot>());
            Container.Bind<IGUILayerHolder>().FromInstance(FindObjectOfType<GUILayerHolder>());
            Container.BindInterfacesTo<UIManager>().AsSingle();
            Container.BindInterfacesTo<WebClientUi>().AsSingle().NonLazy();
            Container.BindInterfacesTo<ResourcesManager>().AsSingle();
            Container.BindInterfacesTo<StartGame>().AsSingle().NonLazy();
            Container.BindInterfacesTo<PositionConverter>().AsSingle();
            Container.BindInterfacesTo<MaskUIController>().AsSingle();

            Container.BindInterfacesTo<FinishedTutorialsManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<ParallelsController>().AsSingle().NonLazy();
            Container.BindInterfacesTo<CompletedFloorsStorage>().AsSingle().NonLazy();
            Container.BindInterfacesTo<UnlockedFloorsStorage>().AsSingle().NonLazy();
            Container.BindInterfacesTo<MusicStorage>().AsSingle().NonLazy();
            Container.BindInterfacesTo<AudioManager>().AsSingle();
            Container.BindInterfacesTo<MusicController>().AsSingle().NonLazy();
            Container.BindInterfacesTo<NewItemsManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<NecessaryBundlesStorage>().AsSingle().NonLazy();
            Container.BindInterfacesTo<CelebrationGuids>().AsSingle().NonLazy();
            Container.BindInterfacesTo<ItemsCounter>().AsSingle().NonLazy();
            Container.BindInterfacesTo<HudModel>().AsSingle();
            Container.BindInterfacesTo<HudCommandsExecuter>().AsSingle().NonLazy();
            Container.BindInterfacesTo<RewardsMultiplierManager>().AsSingle();
            Container.BindInterfacesTo<NarrativeStatesModel>().AsSingle();
            Container.BindInterfacesTo<ScenariosLocker>().AsSingle();
            Container.BindInterfacesTo<ScenarioGroupsHolder>().AsSingle();
            Container.BindInterfacesTo<ScenariosQueue>().AsSingle().NonLazy();
            Container.BindInterfacesTo<FinishedTutorialsListener>().AsSingle();
            Container.BindInterfacesTo<TutorialsAggregator>().AsSingle();
            Container.BindInterfacesTo<TutorialManager>().AsSingle();
            Container.BindInterfacesTo<StoryTutorialManager>().AsSingle();
            Container.BindInterfacesTo<ProgressConfig>().FromInstance(Resources.Load<ProgressConfig>("configs/ProgressConfig"));
            Container.BindInterfacesTo<ObjectivesManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<LoadedResourcesStorage>().AsSingle();
            Container.BindInterfacesTo<UnlockableContentFactory>().AsSingle();
            Container.BindInterfacesTo<TabletWindowModel>().AsSingle();
            Container.BindInterfacesTo<UserInteractionBlocker>().AsSingle();
            Container.BindInterfacesTo<ConditionsManager>().AsSingle();
            Container.BindInterfacesTo<M3TransactionsHolder>().AsSingle();

            Container.BindInterfacesTo<PlayerProgress>().AsSingle();
            Container.BindInterfacesTo<LevelInfoHolder>().AsSingle();
            Container.BindInterfacesTo<MetaGameStartController>().AsSingle();
            Container.BindInterfacesTo<CameraConfig>().AsSingle();
            Container.BindInterfacesTo<NotificationsManager<M3GameNotifications>>().AsSingle();
            Container.BindInterfacesTo<CommonLevelConfig>().AsSingle();
            Container.BindInterfacesTo<ItemsConfig>().AsSingle();
            Container.BindInterfacesTo<ItemsGenerator>().AsSingle();
            Container.BindInterfacesTo<LevelConfig>().AsSingle();
            Container.BindInterfacesTo<SpawnStrategyConfig>().AsSingle();
            Container.BindInterfacesTo<SlotPositionCalculate>().AsSingle();
            Container.BindInterfacesTo<OrthoCameraSize>().AsSingle();
            Container.BindInterfacesTo<IndicesHelper>().AsSingle();
            Container.BindInterfacesTo<SlotsManager>().AsSingle();
            Container.BindInterfacesTo<SearchCondition>().AsSingle();
            Container.BindInterfacesTo<Match3SearchHelper>().AsSingle();
            Container.BindInterfacesTo<RateDataCalculate>().AsSingle();
            Container.BindInterfacesTo<TurnFinder>().AsSingle();
            Container.BindInterfacesTo<WorkersManager>().AsSingle();
            Container.BindInterfacesTo<EffectsManager>().AsSingle();
            Container.BindInterfacesTo<BordersManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<FieldManager>().AsSingle();
            Container.BindInterfacesTo<ItemMoveValidator>().AsSingle();
            Container.BindInterfacesTo<InputManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<ShufflesHandler>().AsSingle();
            Container.BindInterfacesTo<MatchingHandler>().AsSingle();
            Container.BindInterfacesTo<SwapItemsManager>().AsSingle();
            Container.BindInterfacesTo<GamePlayManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<LevelDownloadingManager>().AsSingle();
            Container.BindInterfacesTo<Match3LevelManager>().AsSingle().NonLazy();

            Container.BindInterfacesTo<PlayerWallet>().AsSingle().NonLazy();
            Container.BindInterfacesTo<CompletedCommandsStorage>().AsSingle().NonLazy();
            Container.BindInterfacesTo<CurrencyBindings>().AsSingle();
            Container.BindInterfacesTo<CarouselManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<MuseumConfig>().FromInstance(Resources.Load<MuseumConfig>("configs/MuseumConfig"));
            Container.BindInterfacesTo<CurrencyConfig>().FromInstance(Resources.Load<CurrencyConfig>("configs/CurrencyConfig"));
            Container.BindInterfacesTo<EnergiesManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<RewardSettingsConfig>().FromInstance(Resources.Load<RewardSettingsConfig>("configs/RewardSettingsConfig"));
            Container.BindInterfacesTo<InteractivesConfig>().FromInstance(Resources.Load<InteractivesConfig>("configs/InteractivesConfig"));
            Container.BindInterfacesTo<InteractiveObjectsController>().AsSingle().NonLazy();
            Container.BindInterfacesTo<PlayerInteractiveRewardHandler>().AsSingle();
            Container.BindInterfacesTo<PlayerInventory>().AsSingle();
            Container.BindInterfacesTo<CharactersCustomizationConfig>().FromInstance(Resources.Load<CharactersCustomizationConfig>("configs/CharactersCustomizationConfig"));
            Container.BindInterfacesTo<CharactersCustomizationManager>().AsSingle().NonLazy();
            Container.BindInterfacesTo<GalleryConfig>().FromInstance(Resources.Load<GalleryConfig>("configs/GalleryConfig"));
            Container.BindInterfacesTo<GalleryChestConfig>().FromInstance(Resources.Load<GalleryChestConfig>("configs/GalleryChestConfig"));
            Container.BindInterfacesTo<GalleryFloorHolder>().AsSingle().NonLazy();
            Container.BindInterfacesTo<GalleryPictureModel>().AsSingle();
            Container.BindInterfacesTo<PlayerGalleryPicturesController>().AsSingle().NonLazy();
            Container.BindInterfacesTo<PlayerGalleryPicturesRewardHandler>().AsSingle();
            Container.BindInterfacesTo<PlayerGalleryChestRewardHandler>().AsSingle();
            Container.BindInterfacesTo<SpinRewardHandler>().AsSingle();
            Container.BindInterfacesTo<PlayerRewardManager>().AsSingle().NonLazy();

            Container.BindInterfacesTo<ShopItemsDownloader>().AsSingle();
            Container.BindInterfacesTo<ShopValidator>().AsSingle();
            Container.BindInterfacesTo<ShopManager>().AsSingle().NonLazy();

            Container.BindInterfacesTo<QuavinorLogger>().AsSingle();
            Container.BindInterfacesTo<NarrativeChainHolder>().AsSingle();
            Container.BindInterfacesTo<CelebrationsActiveChainsHolder>().AsSingle();
            Container.BindInterfacesTo<ChainsFilterFactory>().AsSingle();
            Container.BindInterfacesTo<ChainsFilterAggregator>().AsSingle();
            Container.BindInterfacesTo<AdManager>().AsSingle();
            Container.BindInterfacesTo<AdsAggregator>().AsSingle();
            Container.BindInterfacesTo<ForcedAdConfig>().AsSingle().NonLazy();
            Container.Bind<IBoostCountsConfig>().FromInstance(Resources.Load<BoostCountsConfig>("Match3/boost_counts_config"));
            Container.BindInterfacesTo<OpenMatch3>().AsSingle();
        }
    }
}
