/*
 * Drives the NewYear2019 celebration window by filling in the hooks of the base celebration
 * controller: the prefab name, the celebration type, the Snowflakes2019 currency and the window to
 * open for adding that currency. Show runs the base setup first, then creates the view on the
 * popups layer and initialises it with the reward list for the NewYear2019 celebration.
 * Purchasable items are fetched for the same celebration when the base asks for them. A completed
 * purchase or a continue click closes the window.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.States;
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.UI
{
    public class NewYear2019WindowController : BaseCelebrationWindowController
    {
        private readonly ICelebrationRewardsManager _celebrationRewardsManager;
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;

        /// <summary>
        /// Assigned in Show after the view is created and null until then.
        /// </summary>
        private INewYear2019Window _window;

        public NewYear2019WindowController(
            LogicAtomWindow windowType, 
            IPlayerWallet playerWallet, 
            IImprovedCelebrationsManager celebrationManager, 
            IUIManager uiManager, 
            IGameInitializator gameInitializator, 
            IMetaGameStartController metaGame,
            ICelebrationRewardsManager celebrationRewardsManager,
            IPurchasableItemsAggregator purchasableItemsAggregator) 
            : base(windowType, playerWallet, celebrationManager, uiManager, gameInitializator, metaGame, celebrationRewardsManager, purchasableItemsAggregator)
        {
            // Kept here as well as passed to the base class, because Show and
            // UpdatePurchasableItems call them directly.
            _celebrationRewardsManager = celebrationRewardsManager;
            _purchasableItemsAggregator = purchasableItemsAggregator;
        }

        public override bool IsModal 
        { 
            get { return false; }
        }

        protected override string PrefabName 
        { 
            get { return "NewYear2019Window"; }
        }

        protected override CelebrationType CelebrationType
        {
            get { return CelebrationType.NewYear2019;  }
        }

        protected override CurrencyItemType CurrencyType 
        { 
            get { return CurrencyItemType.Snowflakes2019;  }
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.NEWYEAR2019_EVENT_WINDOW; }
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager manager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, manager, args);

            _window = CreateView<NewYear2019Window>(binder, PrefabName, GUILayer.Popups);

            // This lookup and UpdatePurchasableItems both build the type info from NewYear2019 and
            // an empty string, so rewards and purchasable items are requested for the same
            // celebration.
            _window.Init(_celebrationRewardsManager.GetRewardFullInfoList(new CelebrationTypeInfo(CelebrationType.NewYear2019, string.Empty)));
        }

        protected override List<ICelebrationPurchasableItem> UpdatePurchasableItems()
        {
            return _purchasableItemsAggregator.GetPurchasableItems(new CelebrationTypeInfo(CelebrationType, string.Empty));
        }

        protected override void HandleItemPurchased(ICelebrationPurchasableItem item, CurrencyDiffMetaData diffMetadata)
        {
            // The base handling runs before Close, so the purchase is processed while the window
            // is still open.
            base.HandleItemPurchased(item, diffMetadata);
            Close(LogicAtomWindowResult.Undefined);
        }

        protected override LogicAtomWindow AddCurrencyWindow
        {
            get { return LogicAtomWindow.ADD_SNOWFLAKES2019_WINDOW; }
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Keeps the base bindings and adds the continue action after them.
            base.OnBindAction(binder);

            binder.BindAction(EventSources.WND_NEWYEAR2019_CONTINUE, (s, s1) => true, HandleContinueClick);
        }

        public override bool IsPossibleToShowErrorAsOverlay
        {
            get { return true; }
        }

        private void HandleContinueClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
