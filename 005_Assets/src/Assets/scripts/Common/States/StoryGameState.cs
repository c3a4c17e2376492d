/*
 * Game state for the story mode. Through the base class it binds lives and stars, shows the story
 * HUD groups and adds the narrative and celebration chain filters. Its own Enter sets the
 * narrative model and tablet to Story and selects the main story chain. It then registers the
 * default match-3 start button and activates the carousel. Exit runs the base cleanup, removes
 * that button and deactivates the carousel.
 */
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.HUD;
using Assets.scripts.Common.M3StartButtons;
using Assets.scripts.Common.States.Narrative;
using Assets.scripts.Common.Tablet;
using Common;
using Match3Museum;
using Assets.scripts.Common.Carousel;

namespace Assets.scripts.Common.States
{
    public class StoryGameState : BaseGameState
    {
        private readonly INarrativeStatesModel _statesModel;
        private readonly INarrativeChainHolder _narrativeChainHolder;
        private readonly ITabletWindowModel _tabletWindowModel;
        private readonly IStartM3ButtonsAggregator _startM3ButtonsAggregator;
        private readonly IPoolManager _poolManager;
        private readonly ICarouselManager _carouselManager;

        /// <summary>
        /// Unlike GalleryGameState, it shows the Facebook, Celebrations, WheelOfFortune, Story and
        /// Notification groups and adds the Celebration filter. BaseGameState shows and adds these
        /// on Enter and hides and removes them on Exit.
        /// </summary>
        public StoryGameState(GameStateTypes type, 
                                INarrativeStatesModel statesModel,
                                ICurrencyBindings currencyBindings,
                                IHudModel hudModel,
                                IChainsFilterAggregator chainsFilterAggregator,
                                INarrativeChainHolder narrativeChainHolder,
                                ITabletWindowModel tabletWindowModel,
                                IStartM3ButtonsAggregator startM3ButtonsAggregator,
                                IPoolManager poolManager,
                                IContext context,
                                ICarouselManager carouselManager) : base(type, 
                                                                        new System.Collections.Generic.List<CurrencyBindingWithPriority>
                                                                        {
                                                                            new CurrencyBindingWithPriority(CurrencyGroups.Energy, CurrencyItemType.Lives, 0),
                                                                            new CurrencyBindingWithPriority(CurrencyGroups.Narrative, CurrencyItemType.Stars, 0)
                                                                        }, 
                                                                        currencyBindings,
                                                                        hudModel,
                                                                        new HudGroupTypes[]
                                                                        {
                                                                            HudGroupTypes.MetaGame,
                                                                            HudGroupTypes.Facebook,
                                                                            HudGroupTypes.Celebrations,
                                                                            HudGroupTypes.Currencies,
                                                                            HudGroupTypes.SpecialOffers,
                                                                            HudGroupTypes.WheelOfFortune,
                                                                            HudGroupTypes.Objectives,
                                                                            HudGroupTypes.Settings,
                                                                            HudGroupTypes.Story,
                                                                            HudGroupTypes.Notification
                                                                        },
                                                                        chainsFilterAggregator,
                                                                        new ChainFilterTypes[]
                                                                        {
                                                                            ChainFilterTypes.Narrative,
                                                                            ChainFilterTypes.Celebration
                                                                        },
                                                                        context)
        {
            _statesModel = statesModel;
            _narrativeChainHolder = narrativeChainHolder;
            _tabletWindowModel = tabletWindowModel;
            _startM3ButtonsAggregator = startM3ButtonsAggregator;
            _poolManager = poolManager;
            _carouselManager = carouselManager;
        }

        public override void Enter()
        {
            // Base setup comes first, so currencies, HUD groups and filters are in place before
            // the story chain and button are set.
            base.Enter();

            // Setting model and tablet to Story here also reverts what GalleryGameState.Enter set,
            // since that state's Exit leaves both on Gallery.
            _statesModel.SetType(NarrativeStateTypes.Story);
            // The main chain is selected again on each entry; Exit does not change it.
            _narrativeChainHolder.SetCurrentChain(StoryChainType.Main);
            _tabletWindowModel.SetState(NarrativeStateTypes.Story);
            // Key "None" with priority 1; a fresh controller comes from the pool on each entry,
            // and Exit removes it by the same key.
            _startM3ButtonsAggregator.AddM3ButtonController("None", _poolManager.Create<DefaultM3StartButtonController>(), 1);

            // Activated last, after the button is registered; Exit deactivates it after removing
            // the button.
            _carouselManager.Activate();
        }

        public override void Exit()
        {
            // Base cleanup runs first; the narrative model, tablet state and story chain are left
            // as Enter set them.
            base.Exit();

            _startM3ButtonsAggregator.RemoveM3ButtonController("None");

            _carouselManager.Deactivate();
        }
    }
}
