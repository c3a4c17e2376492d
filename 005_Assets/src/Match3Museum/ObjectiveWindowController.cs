/*
 * Builds the objective window on each Show. It holds a task list filtered to the narrative chain's
 * current chain, wardrobe toggles from the customization config, the friends tab's reward and
 * referral count, and a notification controller per tab. Task rows and wardrobe toggles are bound
 * by index, so the ids passed to DoTask and ChooseAppearance index _objectives and _appearances.
 * Paying for a task finishes its stage, saves and closes the window. Tab changes are tracked in
 * _tab and reported through TabChanged. OnClose undoes what Show subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts._api.Objective;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.Tablet;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The objective window: the current tasks of the mode's chain, each done by paying its current stage's price,
    /// with the tablet's progress; the wardrobe, whose toggles choose an appearance; the friends
    /// tab, whose button opens the invite window. It opens on the tab its opener names.
    /// </summary>
    public class ObjectiveWindowController : Window, IObjectiveWindowController
    {
        private readonly IObjectivesManager _objectivesManager;
        private readonly IProgressConfig _progressConfig;
        private readonly IPlayerWallet _playerWallet;
        private readonly ISaveManager _saveManager;
        private readonly ICharactersCustomizationManager _customizationManager;
        private readonly ICharactersCustomizationConfig _customizationConfig;
        private readonly IGetSocialManager _getSocialManager;
        private readonly IUIManager _uiManager;
        private readonly IPoolManager _poolManager;
        private readonly INarrativeChainHolder _narrativeChainHolder;
        /// <summary>
        /// Wardrobe views in config order; each one's Id is its index in _appearances.
        /// </summary>
        private readonly List<CustomizationObjectiveVisual> _visuals = new List<CustomizationObjectiveVisual>();
        /// <summary>
        /// One per tab, created in Show and stopped in OnClose.
        /// </summary>
        private readonly List<INotificationToggleController> _notifications = new List<INotificationToggleController>();
        private ObjectiveWindow _view;
        /// <summary>
        /// Tasks shown in this window, in row order; the index DoTask receives points into this
        /// array.
        /// </summary>
        private IObjective[] _objectives;
        private CharacterAppearanceData[] _appearances;
        private ITabletWindowProgressController _progressController;
        /// <summary>
        /// Unknown until a tab is chosen, so the first SelectTab call in Show always applies.
        /// </summary>
        private ObjectiveTabsType _tab = ObjectiveTabsType.Unknown;
        /// <summary>
        /// True while UpdateWardrobe sets toggle states, so ChooseAppearance ignores any callbacks
        /// raised meanwhile.
        /// </summary>
        private bool _updatingWardrobe;

        public ObjectiveWindowController(LogicAtomWindow windowType, IObjectivesManager objectivesManager, IProgressConfig progressConfig,
            IPlayerWallet playerWallet, ISaveManager saveManager, ICharactersCustomizationManager customizationManager,
            ICharactersCustomizationConfig customizationConfig, IGetSocialManager getSocialManager, IUIManager uiManager,
            IPoolManager poolManager, INarrativeChainHolder narrativeChainHolder) : base(windowType)
        {
            _objectivesManager = objectivesManager;
            _progressConfig = progressConfig;
            _playerWallet = playerWallet;
            _saveManager = saveManager;
            _customizationManager = customizationManager;
            _customizationConfig = customizationConfig;
            _getSocialManager = getSocialManager;
            _uiManager = uiManager;
            _poolManager = poolManager;
            _narrativeChainHolder = narrativeChainHolder;
        }

        public event EventHandler<EventArgs> ComingSoonPresented;
        public event EventHandler<EventArgsGeneric<ObjectiveTabChangedInfo>> TabChanged;

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
            // Cleared so that views from an earlier Show are not reused.
            _visuals.Clear();
            _notifications.Clear();
            _tab = ObjectiveTabsType.Unknown;
            _view = CreateView<ObjectiveWindow>(binder, "ObjectiveWindow");
            ShowTasks(binder);
            ShowWardrobe(binder);
            _view.FriendsTab.Init(_getSocialManager.Reward.Amount);
            _view.FriendsTab.SetFriends(_getSocialManager.GetCurrentReferredUserList().Count);
            foreach (var tab in _view.Tabs)
            {
                var notification = _poolManager.Create<NotificationToggleController>(tab);
                notification.StartListen();
                _notifications.Add(notification);
            }
            // Subscribed before the first SelectTab, which raises toggle callbacks through
            // ShowTab.
            _view.TabSelected += SelectTab;
            object tabType;
            // The opener may pass the tab as TypeOfParam.Item; otherwise the Tasks tab opens.
            SelectTab(args.TryGetValue(TypeOfParam.Item, out tabType) ? (ObjectiveTabsType)tabType : ObjectiveTabsType.Tasks);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.OBJECTIVE_WND_INVITE_FRIENDS, (s, id) => true, OpenInviteFriends);
        }

        protected override void OnClose()
        {
            _view.TabSelected -= SelectTab;
            // Created in ShowTasks on every Show, so it is disposed on every close.
            _progressController.Dispose();
            foreach (var notification in _notifications)
            {
                notification.StopListen();
            }
        }

        private void ShowTasks(UIBinder<EventSources> binder)
        {
            // Only objectives whose progress info belongs to the current narrative chain are
            // listed.
            _objectives = _objectivesManager.GetCurrentObjectives()
                .Where(o => _progressConfig.GetLevelProgressInfo(o.ObjectiveType).ChainType == _narrativeChainHolder.CurrentChain).ToArray();
            for (var i = 0; i < _objectives.Length; i++)
            {
                var info = _progressConfig.GetLevelProgressInfo(_objectives[i].ObjectiveType);
                // Created with index i, which is the id DoTask receives from this row's button.
                var item = CreateView<ObjectiveWindowItem>(binder, "ObjectiveWindowItem", GUILayer.Windows, i);
                item.transform.SetParent(_view.GetContent(ObjectiveTabsType.Tasks), false);
                // Falls back to the objective type when no short description key is set.
                item.Set(GetLocalizedString(info.ShortDescriptionKey ?? info.ObjectiveType), GetStagePrice(_objectives[i]).Amount);
                binder.BindAction(EventSources.OBJECTIVE_WND_DOTASK, (s, id) => true, DoTask, i);
            }
            // With no tasks, the progress controller gets a NullObjective, so it still has an
            // objective to show.
            _progressController = _poolManager.Create<TabletWindowProgressController>(_view.ProgressView, _objectives.FirstOrDefault() ?? new NullObjective());
            _progressController.UpdateView();
        }

        private CurrencyItem GetStagePrice(IObjective objective)
        {
            // The price comes from the stage at the current index: its reward's currency, with the
            // stage's start amount.
            var stage = _progressConfig.GetLevelProgressInfo(objective.ObjectiveType).Stages[objective.CurrentStageIndex];
            return new CurrencyItem(stage.RewardToStart.CurrencyType, stage._amountStartForComplete);
        }

        /// <summary>
        /// Pays the task's current stage and finishes it; short of the price nothing happens.
        /// </summary>
        private void DoTask(int index)
        {
            var objective = _objectives[index];
            var price = new CurrencyPack(GetStagePrice(objective));
            // When the wallet cannot cover the price, nothing is spent and the window stays open.
            if (!_playerWallet.CanSpend(price))
            {
                return;
            }
            _playerWallet.Spend(price, new CurrencyDiffMetaData(objective.ObjectiveType));
            // The stage is finished before saving, so the save holds the new stage or, after a
            // last stage, the objective as finished.
            objective.FinishCurrentStage();
            _saveManager.Save();
            Close();
        }

        private void ShowWardrobe(UIBinder<EventSources> binder)
        {
            _appearances = _customizationConfig.GetAllCustomizations();
            for (var i = 0; i < _appearances.Length; i++)
            {
                // Index i becomes the visual's Id and its binding id, linking it to
                // _appearances[i].
                var visual = CreateView<CustomizationObjectiveVisual>(binder, "CustomizationObjectiveVisual", GUILayer.Windows, i, false);
                visual.transform.SetParent(_view.GetContent(ObjectiveTabsType.Wardrobe), false);
                visual.SetId(i);
                visual.SetDescriptionKey(_appearances[i].DescriptionKey);
                _visuals.Add(visual);
            }
            // States are set before any binding exists, so ChooseAppearance cannot be called by
            // this first update.
            UpdateWardrobe();
            foreach (var visual in _visuals)
            {
                visual.BindInteractiveUIElements(binder, visual.Id);
                binder.BindAction(EventSources.OBJECTIVE_WND_CUSTOMIZATION_TOGGLE, (s, id) => true, ChooseAppearance, visual.Id);
            }
        }

        private void UpdateWardrobe()
        {
            _updatingWardrobe = true;
            foreach (var visual in _visuals)
            {
                var id = _appearances[visual.Id].UniqueId;
                visual.SetIsOwned(_customizationManager.IsAppearanceOwned(id));
                visual.SetIsAvailable(_customizationManager.IsAppearanceAvailable(id));
                visual.SetIsActive(_customizationManager.IsAppearanceChosen(id));
            }
            _updatingWardrobe = false;
        }

        private void ChooseAppearance(int index)
        {
            if (_updatingWardrobe)
            {
                return;
            }
            var id = _appearances[index].UniqueId;
            // Choosing an appearance that is already chosen only refreshes the views.
            if (!_customizationManager.IsAppearanceChosen(id))
            {
                _customizationManager.ChooseAppearance(id);
            }
            // Refreshes every visual, so each toggle shows the manager's current choice.
            UpdateWardrobe();
        }

        private void OpenInviteFriends(int id)
        {
            Close();
            _uiManager.CreateWindow(LogicAtomWindow.INVITE_FRIENDS_WINDOW);
        }

        private void SelectTab(ObjectiveTabsType tab)
        {
            // Guards against re-entry: ShowTab's toggle change calls back here with the tab
            // already stored in _tab.
            if (tab == _tab)
            {
                return;
            }
            // Kept so TabChanged reports the tab that was left, which is Unknown on first open.
            var from = _tab;
            _tab = tab;
            _view.ShowTab(tab);
            TabChanged?.Invoke(this, new EventArgsGeneric<ObjectiveTabChangedInfo>(new ObjectiveTabChangedInfo(from, tab)));
        }
    }
}
