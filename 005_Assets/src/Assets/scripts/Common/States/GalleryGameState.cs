/*
 * Game state for the gallery mode. Through the base class it binds gallery lives and dye
 * currencies, shows the gallery HUD groups and adds the narrative chain filter. Its own Enter then
 * force-unlocks gallery content and switches the narrative model and tablet to Gallery. It also
 * enables the gallery controllers, registers the gallery match-3 start button and overrides the
 * main and game music. Exit runs the base cleanup, disables the same controllers and removes the
 * button and both music overrides by the keys used when adding them.
 */
using Assets.scripts._ipml.Audio.Music;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.M3;
using Assets.scripts.Common.HUD;
using Assets.scripts.Common.M3StartButtons;
using Assets.scripts.Common.States.Narrative;
using Assets.scripts.Common.Tablet;
using Assets.scripts.Common.UnlockableContent;
using Common;
using Match3Museum;
using BackgroundMusicInfo = Assets.scripts._ipml.Audio.Music.BackgroundMusicInfo;

namespace Assets.scripts.Common.States
{
    public class GalleryGameState : BaseGameState
    {
        private readonly INarrativeStatesModel _statesModel;
        private readonly IGalleryLevelsController _galleryLevelsController;
        private readonly IGalleryM3ChestMechanics _m3ChestMechanics;
        private readonly IGalleryM3ScoreMechanics _m3ScoreMechanics;
        private readonly IUnlockableContentManager _unlockableContentManager;
        private readonly ITabletWindowModel _tabletWindowModel;
        private readonly IGalleryChainManager _galleryChainManager;
        private readonly IStartM3ButtonsAggregator _startM3ButtonsAggregator;
        private readonly IPoolManager _poolManager;
        private readonly IMusicController _musicController;
        private readonly IGalleryMusicConfig _galleryMusicConfig;
        /// <summary>
        /// Built once in the constructor and reused, so Exit removes the main-music override with
        /// the same Key that Enter installed.
        /// </summary>
        private readonly BackgroundMusicInfo _backgroundMusicInfo;

        /// <summary>
        /// The binding list, HUD groups and filter array are fixed here and handed to
        /// BaseGameState, which applies them on Enter and reverts them on Exit. Compared with
        /// StoryGameState it binds GalleryLives and Dye instead of Lives and Stars, adds the
        /// Gallery, Leaderboards and Doublons groups, and filters only Narrative chains.
        /// </summary>
        public GalleryGameState(GameStateTypes type, 
                                INarrativeStatesModel statesModel,
                                IGalleryLevelsController galleryLevelsController,
                                ICurrencyBindings currencyBindings,
                                IHudModel hudModel,
                                IChainsFilterAggregator chainsFilterAggregator,
                                IGalleryM3ChestMechanics m3ChestMechanics,
                                IUnlockableContentManager unlockableContentManager,
                                IGalleryM3ScoreMechanics m3ScoreMechanics,
                                IGalleryChainManager galleryChainManager,
                                ITabletWindowModel tabletWindowModel,
                                IStartM3ButtonsAggregator startM3ButtonsAggregator,
                                IPoolManager poolManager,
                                IContext context,
                                IMusicController musicController,
                                IGalleryMusicConfig galleryMusicConfig) : base(type, 
                                                                                new System.Collections.Generic.List<CurrencyBindingWithPriority>
                                                                                {
                                                                                    new CurrencyBindingWithPriority(CurrencyGroups.Energy, CurrencyItemType.GalleryLives, 0),
                                                                                    new CurrencyBindingWithPriority(CurrencyGroups.Narrative, CurrencyItemType.Dye, 0),
                                                                                },
                                                                                currencyBindings,
                                                                                hudModel,
                                                                                new HudGroupTypes[]
                                                                                {
                                                                                    HudGroupTypes.MetaGame,
                                                                                    HudGroupTypes.Currencies,
                                                                                    HudGroupTypes.SpecialOffers,
                                                                                    HudGroupTypes.Objectives,
                                                                                    HudGroupTypes.Settings,
                                                                                    HudGroupTypes.Gallery,
																					HudGroupTypes.Leaderboards,
																					HudGroupTypes.Doublons
                                                                                },
                                                                                chainsFilterAggregator,
                                                                                new ChainFilterTypes[]
                                                                                {
                                                                                    ChainFilterTypes.Narrative
                                                                                },
                                                                                context)
        {
            _statesModel = statesModel;
            _galleryLevelsController = galleryLevelsController;
            _m3ChestMechanics = m3ChestMechanics;
            _unlockableContentManager = unlockableContentManager;
            _m3ScoreMechanics = m3ScoreMechanics;
            _galleryChainManager = galleryChainManager;
            _tabletWindowModel = tabletWindowModel;
            _startM3ButtonsAggregator = startM3ButtonsAggregator;
            _poolManager = poolManager;
            _musicController = musicController;
            _galleryMusicConfig = galleryMusicConfig;
            // The key and the resource path name the same gallery loop; the key is what
            // RemoveMusicOverride matches in Exit.
            _backgroundMusicInfo = new BackgroundMusicInfo("m_gallery_loop", new string[] { "Audio/ambience/m_gallery_loop" }, 2);
        }

        public override void Enter()
        {
            // Base setup runs first, so bindings, HUD groups and the chain filter are in place
            // before the gallery controllers are enabled.
            base.Enter();

            // Gallery content is unlocked unconditionally on each entry; Exit does not lock it
            // again.
            _unlockableContentManager.ForceUnlock(UnlockableContentTypes.Gallery);
            // Exit leaves the narrative model and tablet on Gallery; StoryGameState.Enter is where
            // both are set back to Story.
            _statesModel.SetType(NarrativeStateTypes.Gallery);
            _tabletWindowModel.SetState(NarrativeStateTypes.Gallery);
            _galleryLevelsController.Enable();
            _m3ChestMechanics.Enable();
            _galleryChainManager.Enable();
            _m3ScoreMechanics.Enable();
            // Registered under the key "gallery" with priority 3, against 1 for the "None" default
            // button StoryGameState adds; a new controller is taken from the pool on each entry.
            _startM3ButtonsAggregator.AddM3ButtonController("gallery",_poolManager.Create<GalleryM3StartButtonController>(), 3);
            // Both music slots are overridden: Main with the gallery loop built in the
            // constructor, Game with the track from the gallery music config.
            _musicController.OverrideMusic(BackgroundMusicTypes.Main, _backgroundMusicInfo);
            _musicController.OverrideMusic(BackgroundMusicTypes.Game, _galleryMusicConfig.Music);
        }

        public override void Exit()
        {
            // Base cleanup runs first, removing bindings, hiding the HUD groups and removing the
            // filter before the controllers are disabled.
            base.Exit();

            _galleryLevelsController.Disable();
            _m3ChestMechanics.Disable();
            _m3ScoreMechanics.Disable();
            _galleryChainManager.Disable();
            // The key must match the one used in Enter for the gallery button to be removed.
            _startM3ButtonsAggregator.RemoveM3ButtonController("gallery");
            _musicController.RemoveMusicOverride(BackgroundMusicTypes.Main, _backgroundMusicInfo.Key);
            // The game-music override is removed by the Key of the config's Music, the same entry
            // that Enter passed to OverrideMusic.
            _musicController.RemoveMusicOverride(BackgroundMusicTypes.Game, _galleryMusicConfig.Music.Key);

        }
    }
}
