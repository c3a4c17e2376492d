/*
 * Window controller for the Halloween celebration, built on the shared celebration window
 * controller by overriding its settings. These are a non-modal window from the HalloweenWindow
 * prefab, the Halloween celebration type, Bats as currency and the add-bats window for topping up.
 * Show builds the view on the popups layer and fills it with the Halloween reward info, and
 * purchasable items come from the aggregator. Both a completed purchase and the continue button
 * close the window.
 */
using System.Collections.Generic;
using Common;
using LocalizationSystem;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.States;

namespace Match3Museum
{
    public class HalloweenWindowController : BaseCelebrationWindowController
    {
        private readonly ICelebrationRewardsManager _celebrationRewardsManager;
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private IHalloweenWindow _window;

        public HalloweenWindowController(LogicAtomWindow windowType,
            IPlayerWallet playerWallet,
            IImprovedCelebrationsManager celebrationManager, 
            IUIManager uiManager,
            IGameInitializator gameInitializator,
            IMetaGameStartController metaGame,
            ICelebrationRewardsManager celebrationRewardsManager,
            IPurchasableItemsAggregator purchasableItemsAggregator)
            : base(windowType, playerWallet, celebrationManager, uiManager, gameInitializator, metaGame, celebrationRewardsManager, purchasableItemsAggregator)
        {
            _celebrationRewardsManager = celebrationRewardsManager;
            _purchasableItemsAggregator = purchasableItemsAggregator;
        }

        public override bool IsModal
        {
            get { return false; }
        }

        protected override string PrefabName
        {
            get { return "HalloweenWindow"; }
        }

        protected override CelebrationType CelebrationType
        {
            get { return CelebrationType.Halloween; }
        }

        protected override CurrencyItemType CurrencyType
        {
            get { return CurrencyItemType.Bats; }
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.HALLOWEEN_EVENT_WINDOW; }
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager manager, Dictionary<TypeOfParam, object> args)
        {
            // The view is created and initialized only after base.Show returns, and _window stays
            // unset until Show runs.
            base.Show(binder, manager, args);
            _window = CreateView<HalloweenWindow>(binder, PrefabName, GUILayer.Popups);
            // The reward list is requested with an empty string as the second part of the
            // celebration type info, the same form UpdatePurchasableItems uses.
            _window.Init(_celebrationRewardsManager.GetRewardFullInfoList(new CelebrationTypeInfo(CelebrationType.Halloween, string.Empty)));
        }

        protected override List<ICelebrationPurchasableItem> UpdatePurchasableItems()
        {
            return _purchasableItemsAggregator.GetPurchasableItems(new CelebrationTypeInfo(CelebrationType, string.Empty));
        }

        protected override void HandleItemPurchased(ICelebrationPurchasableItem item, CurrencyDiffMetaData diffMetadata)
        {
            // The base purchase handling runs first, then the window closes with an Undefined
            // result.
            base.HandleItemPurchased(item, diffMetadata);
            Close(LogicAtomWindowResult.Undefined);
        }

        protected override LogicAtomWindow AddCurrencyWindow
        {
            get
            {
                return LogicAtomWindow.ADD_BATS_WINDOW;
            }
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            base.OnBindAction(binder);
            // The check delegate returns true for every input, so the continue action has no lock
            // condition; null is passed where the other binds pass a dictionary.
            binder.BindAction(EventSources.WND_HALLOWEEN_CONTINUE, (s, s1) => true, HandleContinueClick, 0, null);
        }

        public override bool IsPossibleToShowErrorAsOverlay
        {
            get
            {
                return true;
            }
        }

        private void HandleContinueClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
