/*
 * Controller for the main event shop window: it builds the view on the popup layer, fills its
 * reward tips from the rewards manager, and supplies the base celebration controller with this
 * event's type, currency, purchasable items and top-up window. Shared celebration behaviour comes
 * from the base class. This class adds one continue action and closes the window after any
 * purchase the base handles. Both managers are stored here and also passed to the base, so the
 * overrides in this class can call them.
 */
using System.Collections.Generic;
using Common;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.States;
using LocalizationSystem;
using Match3Museum;

using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.External.Match3.scripts._api.Celebrations;

public class Valentine2019WindowController : BaseCelebrationWindowController
{
    private readonly ICelebrationRewardsManager _celebrationRewardsManager;
    private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;

    /// <summary>
    /// Assigned on each Show and null before the first Show.
    /// </summary>
    private IValentine2019Window _window;

    public Valentine2019WindowController(
        LogicAtomWindow windowType, 
        IPlayerWallet playerWallet, 
        IImprovedCelebrationsManager celebrationManager, 
        IUIManager uiManager, 
        IGameInitializator gameInitializator, 
        IMetaGameStartController metaGame, 
        ICelebrationRewardsManager celebrationRewardsManager, 
        IPurchasableItemsAggregator purchasableItemsAggregator) 
        : base(
             windowType, 
             playerWallet, 
             celebrationManager, 
             uiManager, 
             gameInitializator, 
             metaGame, 
            celebrationRewardsManager, 
            purchasableItemsAggregator)
    {
        _celebrationRewardsManager = celebrationRewardsManager;
        _purchasableItemsAggregator = purchasableItemsAggregator;
    }

    #region IWindow

    public override bool IsModal => false;

    public override LogicAtomWindow TypeWindow => LogicAtomWindow.VALENTINE_2019_WINDOW;

    protected override string PrefabName
    {
        get { return "Valentine2019Window"; }
    }

    public override void Show(UIBinder<EventSources> binder, ILocalizationManager manager, Dictionary<TypeOfParam, object> args)
    {
        base.Show(binder, manager, args);

        _window = CreateView<Valentine2019Window>(binder, "Valentine2019Window", GUILayer.Popups);
        // Rewards here and purchasable items in UpdatePurchasableItems are both looked up with a
        // CelebrationTypeInfo built from Valentine2019 and an empty string.
        _window.Init(_celebrationRewardsManager.GetRewardFullInfoList(new CelebrationTypeInfo(CelebrationType.Valentine2019, string.Empty)));
    }

    #endregion

    protected override CelebrationType CelebrationType => CelebrationType.Valentine2019;

    protected override CurrencyItemType CurrencyType
    {
        get { return CurrencyItemType.Hearts2019; }
    }

    protected override List<ICelebrationPurchasableItem> UpdatePurchasableItems()
    {
        return _purchasableItemsAggregator.GetPurchasableItems(new CelebrationTypeInfo(CelebrationType, string.Empty));
    }

    protected override void OnBindAction(UIBinder<EventSources> binder)
    {
        // The base call keeps the celebration window's own actions bound, and the continue action
        // is added on top of them.
        base.OnBindAction(binder);
        
        binder.BindAction(EventSources.WND_VALENTINE2019_CONTINUE, (s, s1) => true, HandleContinueClick);
    }

    protected override void HandleItemPurchased(ICelebrationPurchasableItem item, CurrencyDiffMetaData diffMetadata)
    {
        // The base handling runs first and the window closes afterwards, so each purchase the base
        // reports ends this window.
        base.HandleItemPurchased(item, diffMetadata);
        Close(LogicAtomWindowResult.Undefined);
    }

    public override bool IsPossibleToShowErrorAsOverlay
    {
        get { return true; }
    }

    protected override LogicAtomWindow AddCurrencyWindow
    {
        get { return LogicAtomWindow.ADD_HEARTS_2019_WINDOW; }
    }

    private void HandleContinueClick(int obj)
    {
        Close(LogicAtomWindowResult.Undefined);
    }
}
