/*
 * Sets up the shared event window with values passed to the constructor. The event type, its
 * currency, the add-currency window and the prefab name are stored once and returned through the
 * base class's abstract properties. Show runs the base show and then creates the view from that
 * prefab on the popups layer. The purchasable items are fetched from the aggregator for this
 * window's event type, and a finished purchase closes the window once the base handling is done.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.States;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// The window of an event that has no window controller of its own (Valentine, Jurassic Hall):
    /// the event's buy and currency buttons, with the event, its currency, its add-currency window
    /// and its prefab given by the UI manager's table.
    /// </summary>
    public class CelebrationWindowController : BaseCelebrationWindowController
    {
        /// <summary>
        /// This is kept here as well as handed to the base, because UpdatePurchasableItems queries
        /// it directly.
        /// </summary>
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly CelebrationType _celebrationType;
        private readonly CurrencyItemType _currencyType;
        private readonly LogicAtomWindow _addCurrencyWindow;
        private readonly string _prefabName;

        public CelebrationWindowController(LogicAtomWindow windowType, CelebrationType celebrationType, CurrencyItemType currencyType,
            LogicAtomWindow addCurrencyWindow, string prefabName, IPlayerWallet playerWallet, IImprovedCelebrationsManager celebrationManager,
            IUIManager uiManager, IGameInitializator gameInitializator, IMetaGameStartController metaGame, ICelebrationRewardsManager celebrationRewardsManager,
            IPurchasableItemsAggregator purchasableItemsAggregator)
            : base(windowType, playerWallet, celebrationManager, uiManager, gameInitializator, metaGame, celebrationRewardsManager, purchasableItemsAggregator)
        {
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _celebrationType = celebrationType;
            _currencyType = currencyType;
            _addCurrencyWindow = addCurrencyWindow;
            _prefabName = prefabName;
        }

        /// <summary>
        /// This and the three overrides below return the constructor's values, which stay fixed for
        /// the controller's lifetime.
        /// </summary>
        protected override string PrefabName => _prefabName;

        protected override CelebrationType CelebrationType => _celebrationType;

        protected override CurrencyItemType CurrencyType => _currencyType;

        protected override LogicAtomWindow AddCurrencyWindow => _addCurrencyWindow;

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager manager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, manager, args);
            // The view comes from PrefabName, which is the constructor's prefabName, and goes on
            // the popups layer.
            CreateView<BaseCelebrationWindow>(binder, PrefabName, GUILayer.Popups);
        }

        protected override List<ICelebrationPurchasableItem> UpdatePurchasableItems()
        {
            // The items are asked for again on each call and are looked up by this window's event
            // type.
            return _purchasableItemsAggregator.GetPurchasableItems(new CelebrationTypeInfo(CelebrationType, string.Empty));
        }

        protected override void HandleItemPurchased(ICelebrationPurchasableItem item, CurrencyDiffMetaData diffMetadata)
        {
            base.HandleItemPurchased(item, diffMetadata);
            // After the base handling, any single purchase ends the window with an Undefined
            // result.
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
