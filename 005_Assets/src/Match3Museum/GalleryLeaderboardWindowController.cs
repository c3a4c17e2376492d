/*
 * A controller for the gallery leaderboard window. Show creates the view, resets the per-showing
 * flags and runs CheckJoinState, then subscribes to the leaderboard events and the game tick;
 * OnClose removes those subscriptions. CheckJoinState moves through several steps: it shows
 * loading while an update is in progress, and it asks for one refresh when the player has joined.
 * The next pass after that refresh builds the list. If the player has not joined, it opens the
 * name window once, and it closes itself if the player still has not joined when that window
 * closes. After the list is built, CheckRewards shows the reward window, then the promotion
 * window, then grants the currency and consumes the reward. It repeats this for each available
 * reward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Leaderboards;
using Common;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class GalleryLeaderboardWindowController : Window
    {
        private readonly IUIManager _uiManager;
        private readonly IPlayerNameHolder _playerNameHolder;
        private readonly IGalleryLeaderboardConfig _galleryLeaderboardConfig;
        private readonly ICoroutine _coroutine;
        private readonly ICurrencyConfig _currencyConfig;
        private readonly IResourcesManager _resourcesManager;
        private readonly ILeaderboardsController _leaderboardsController;
        private readonly string _leaderboardId;
        private readonly IGameLoop _gameLoop;
        private readonly IGalleryLeagueHelper _galleryLeagueHelper;
        private readonly ILeaderboardRewardsController _leaderboardRewardsController;
        private readonly IPlayerWallet _playerWallet;

        /// <summary>
        /// Set once the name popup has been opened. A later pass that finds the player still not
        /// joined then closes this window instead of opening the popup again.
        /// </summary>
        private bool _isChangeNamePopupShown;
        /// <summary>
        /// Set after the single refresh request made during one showing. The next pass that finds
        /// the player joined builds the list instead of refreshing again.
        /// </summary>
        private bool _isLeaderboardUpdated;

        private IGalleryLeaderboardWindow _window;
        private UIBinder<EventSources> _binder;
        private LeaderboardData _leaderboardData;
        private GalleryLeaderboardLeagueInfo _leagueInfo;
        /// <summary>
        /// The reward currently being presented. While it is non-null, CheckRewards does not start
        /// another reward; it is cleared when the promotion window closes.
        /// </summary>
        private LeaderboardRewardToAdd _leaderboardRewardToAdd;

        public GalleryLeaderboardWindowController(
            LogicAtomWindow windowType,
            IUIManager uiManager,
            IPlayerNameHolder playerNameHolder,
            IGalleryLeaderboardConfig galleryLeaderboardConfig,
            ICoroutine coroutine,
            ICurrencyConfig currencyConfig,
            IResourcesManager resourcesManager,
            ILeaderboardsController leaderboardsController,
            IGameLoop gameLoop, IGalleryLeagueHelper galleryLeagueHelper, ILeaderboardRewardsController leaderboardRewardsController, IPlayerWallet playerWallet)
        {
            _uiManager = uiManager;
            _playerNameHolder = playerNameHolder;
            _galleryLeaderboardConfig = galleryLeaderboardConfig;
            _coroutine = coroutine;
            _currencyConfig = currencyConfig;
            _resourcesManager = resourcesManager;
            _leaderboardsController = leaderboardsController;
            _gameLoop = gameLoop;
            _galleryLeagueHelper = galleryLeagueHelper;
            _leaderboardRewardsController = leaderboardRewardsController;
            _playerWallet = playerWallet;
            _leaderboardId = "leaderboard";
        }

        public override bool IsModal => false;
        public override LogicAtomWindow TypeWindow => LogicAtomWindow.GALLERY_LEADERBOARD;

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_GALLERY_LEADERBOARD_CLOSE, (a, b) => true, OnClose);
            binder.BindAction(EventSources.WND_GALLERY_LEADERBOARD_INFO, (a, b) => true, OnInfo);
            // The binder is kept because OnInfoLoaded binds the reward buttons later, once the
            // data has arrived.
            _binder = binder;
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            _window = CreateView<GalleryLeaderboardWindow>(binder, "GalleryLeaderboardWindow", GUILayer.Windows);

            // Reset on every showing, so reopening the window repeats the name check and the
            // refresh.
            _isChangeNamePopupShown = false;
            _isLeaderboardUpdated = false;

            // The league name and image stay blank until OnInfoLoaded fills them in.
            _window.SetLeagueName(string.Empty);
            _window.SetLeagueImage(null);

            CheckJoinState();

            // Both events lead back to CheckJoinState. These subscriptions and the tick
            // subscription are removed in OnClose.
            _leaderboardsController.UpdateInProgressStateChanged += HandleLeaderboardsChanged;
            _leaderboardsController.Changed += HandleLeaderboardsChanged;
            _gameLoop.Tick += HandleTick;
        }

        private void HandleTick(object sender, EventArgs e)
        {
            UpdateTime();
        }

        private void UpdateTime()
        {
            // Reads the leaderboard data again on each tick, so the countdown follows the
            // controller's current end time.
            _window.SetTime((float)_leaderboardsController.GetLeaderboardData(_leaderboardId).TimeToTheEnd.TotalSeconds);
        }

        private void HandleLeaderboardsChanged(object sender, EventArgs e)
        {
            CheckJoinState();
        }

        private void CheckJoinState()
        {
            // While any update is running, the view only shows loading. The
            // UpdateInProgressStateChanged event triggers the next check when the update ends.
            if (_leaderboardsController.IsUpdateInProgress)
            {
                _window.SetLoadingObjectState(true);
                return;
            }

            if (_leaderboardsController.IsJoined(_leaderboardId))
            {
                // The first joined pass only starts the refresh. Its completion raises an event,
                // and that event's pass reaches the else branch and builds the list.
                if (_isLeaderboardUpdated == false)
                {
                    _window.SetLoadingObjectState(true);
                    _leaderboardsController.UpdateLeaderboardAsync(_leaderboardId);
                    _isLeaderboardUpdated = true;
                }
                else
                {
                    _window.SetLoadingObjectState(false);
                    OnInfoLoaded();
                }
            }
            else
            {
                _window.SetLoadingObjectState(false);
                // Acts only while no name window is open; while one is open, HandleCloseNameWindow
                // triggers the next check.
                if (_uiManager.GetActiveWindow(LogicAtomWindow.GALLERY_LEADERBOARD_NAME) == null)
                {
                    if (_isChangeNamePopupShown == false)
                    {
                        var changeLeaderboardNameWindow = _uiManager.CreateWindow(LogicAtomWindow.GALLERY_LEADERBOARD_NAME);
                        changeLeaderboardNameWindow.CloseWindow += HandleCloseNameWindow;
                        _isChangeNamePopupShown = true;
                    }
                    else
                    {
                        // The name popup was already shown and the player still has not joined, so
                        // the leaderboard window gives up and closes.
                        Close();
                    }
                }
            }
        }

        private void HandleCloseNameWindow(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            var window = (IWindow)sender;

            // Unsubscribes before checking again, so this handler runs once for each name window.
            window.CloseWindow -= HandleCloseNameWindow;
            CheckJoinState();
        }

        private void OnInfoLoaded()
        {
            _leaderboardData = _leaderboardsController.GetLeaderboardData(_leaderboardId);
            _leagueInfo = _galleryLeaderboardConfig.GetLeagueById(_leaderboardData.Level);

            // The player's zero-based group place is shifted by one, the same index-to-place shift
            // used for rewards, so index 0 means place 1.
            var leagueDescription = _galleryLeagueHelper.GetLeagueDescription(_leaderboardData.Level, _leaderboardData.CurGroupPlace + 1);

            // Without a league description, nothing can be shown, so the window closes.
            if (leagueDescription == null)
            {
                Close();
                return;
            }

            var records = _leaderboardData.CreateRecordsList();
            var extendedRecords = new List<LeaderboardExtendedRecord>();

            foreach (var leaderboardRecord in records)
            {
                // The row at zero-based position k is looked up as place k + 1. For example, the
                // third row is place 3 and gets the Third tier. A missing config entry gives
                // Empty.
                var galleryRewardInfo = _galleryLeaderboardConfig.GetRewardByLeague(_leagueInfo.Id, records.IndexOf(leaderboardRecord) + 1);
                extendedRecords.Add(new LeaderboardExtendedRecord(leaderboardRecord, galleryRewardInfo?.LeaderboardRewardTypeType ?? LeaderboardRewardType.Empty));
            }

            _window.Init(_binder, extendedRecords);
            _window.SetLeagueImage(leagueDescription.Image);
            _window.SetLeagueName(leagueDescription.Name);

            // Binds one reward-info action for each record, with ids 0, 1 and so on, matching the
            // counter used in the view's Init.
            for (var index = 0; index < _leaderboardsController.GetLeaderboardData(_leaderboardId).RecordsCount; index++)
            {
                _binder.BindAction(EventSources.WND_GALLERY_LEADERBOARD_REWARD_INFO, (a, b) => true, OnRewardInfo, index, _uiManager.GetDictionaryWithBindingsForWindowType(TypeWindow));
            }

            // The player's own reward button has a single binding with id 0. Its handler uses the
            // player's group place, not the id.
            _binder.BindAction(EventSources.WND_GALLERY_LEADERBOARD_MY_REWARD_INFO, (a, b) => true, OnMyRewardInfo, 0, _uiManager.GetDictionaryWithBindingsForWindowType(TypeWindow));
            // Pending rewards are checked only after the list is built, because
            // ShowPromotionWindow reads _leaderboardData.Score.
            CheckRewards();
        }

        protected override void OnClose()
        {
            // Removes the subscriptions added in Show, so a closed window no longer reacts to
            // ticks or leaderboard changes.
            base.OnClose();

            _leaderboardsController.UpdateInProgressStateChanged -= HandleLeaderboardsChanged;
            _leaderboardsController.Changed -= HandleLeaderboardsChanged;
            _gameLoop.Tick -= HandleTick;
        }

        private void OnClose(int id)
        {
            Close();
        }

        private void OnInfo(int obj)
        {
            _uiManager.CreateWindow(LogicAtomWindow.GALLERY_LEADERBOARD_INFO);
        }

        private void OnMyRewardInfo(int obj)
        {
            // Uses the player's zero-based group place, which GetRewardInfo turns into a place by
            // adding one.
            TipRewardFullInfo tipRewardFullInfo = GetRewardInfo(_leaderboardData.CurGroupPlace);
            _window.ShowMyRewardInfo(tipRewardFullInfo);
        }

        private void OnRewardInfo(int index)
        {
            TipRewardFullInfo tipRewardFullInfo = GetRewardInfo(index);
            _window.ShowRewardInfo(tipRewardFullInfo, index);
        }

        private TipRewardFullInfo GetRewardInfo(int placeIndex)
        {
            // Finds the config entry for the current league at place placeIndex + 1; for example,
            // index 0 looks up place 1.
            GalleryRewardInfo galleryRewardInfo = _galleryLeaderboardConfig.RewardsInfoList.Find(t => t.LeagueId == _leagueInfo.Id && t.Place == placeIndex + 1);
            List<TipRewardWithImageInfo> items = new List<TipRewardWithImageInfo>();
            foreach (CelebrationRewardInfo reward in galleryRewardInfo.RewardInfoList)
            {
                // Each reward item gets its amount, an icon loaded by the currency's sprite name,
                // and its currency type.
                TipRewardWithImageInfo tipRewardWithImageInfo = new TipRewardWithImageInfo(reward.Reward.Amount, _resourcesManager.LoadResource<Sprite>(_currencyConfig.GetSpriteName((string)reward.Reward.CurrencyType)), reward.Reward.CurrencyType);
                items.Add(tipRewardWithImageInfo);
            }

            return new TipRewardFullInfo(items);
        }

        private void CheckRewards()
        {
            // A reward is already in progress; the chain calls CheckRewards again after it
            // finishes.
            if (_leaderboardRewardToAdd != null)
            {
                return;
            }

            // Only the first available reward is handled. The next one is picked up when the
            // promotion window closes and this method runs again.
            if (_leaderboardRewardsController.GetAvailableRewards(_leaderboardId).Any())
            {
                var leaderboardPlayerRewardData = _leaderboardRewardsController.GetAvailableRewards(_leaderboardId).First();

                GalleryLeaderboardLeagueInfo galleryLeaderboardLeagueInfo = _galleryLeaderboardConfig.GetLeagueById(leaderboardPlayerRewardData.League);
                // An unknown league stops here and leaves _leaderboardRewardToAdd null.
                if (galleryLeaderboardLeagueInfo == null)
                {
                    return;
                }

                // The stored place is zero-based, so one is added before the config lookup.
                GalleryRewardInfo galleryLeaderboardRewardInfo = _galleryLeaderboardConfig.GetRewardByLeague(galleryLeaderboardLeagueInfo.Id, leaderboardPlayerRewardData.Place + 1);

                _leaderboardRewardToAdd = new LeaderboardRewardToAdd(leaderboardPlayerRewardData, galleryLeaderboardLeagueInfo, galleryLeaderboardRewardInfo);

                GalleryLeagueDescription galleryLeagueDescription = _galleryLeagueHelper.GetLeagueDescription(_leaderboardRewardToAdd.GalleryLeaderboardLeagueInfo.Id, _leaderboardRewardToAdd.LeaderboardPlayerRewardData.Place + 1);
                if (galleryLeagueDescription == null)
                {
                    return;
                }

                // If no config reward matches, the flow goes straight to the promotion window.
                // Otherwise the reward window comes first, and the promotion window follows when
                // it closes.
                if (!_leaderboardRewardToAdd.HasReward())
                {
                    ShowPromotionWindow();
                }
                else
                {
                    // The handler is called for every window that closes and acts only when the
                    // reward window closes.
                    _uiManager.CloseWindowEvent += UiManagerOnOpenWindowEvent;

                    _uiManager.CreateWindow(LogicAtomWindow.REWARD_WINDOW, new Dictionary<TypeOfParam, object>()
                    {
                        {TypeOfParam.Item, _leaderboardRewardToAdd.GalleryRewardInfo.RewardInfoList},
                        {TypeOfParam.Reason, "leaderboard_prize"},
                        {TypeOfParam.Mode, RewardMode.Gallery},
                        {TypeOfParam.AdditionalItem, galleryLeagueDescription}
                    });
                }
            }
        }

        /// <summary>
        /// Reacts only to the reward window closing. It unsubscribes at that point, so the
        /// promotion window opens once.
        /// </summary>
        private void UiManagerOnOpenWindowEvent(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            if (e.SomeFirstObject.TypeWindow == LogicAtomWindow.REWARD_WINDOW)
            {
                _uiManager.CloseWindowEvent -= UiManagerOnOpenWindowEvent;
                ShowPromotionWindow();
            }
        }

        private void ShowPromotionWindow()
        {
            _uiManager.CloseWindowEvent += UiManagerOnCloseGalleryPromotionWindowEvent;
            // The promotion description uses the stored league plus one, the place plus one and
            // the current score. For example, league 2 at place index 0 passes league 3 and place
            // 1.
            _uiManager.CreateWindow(LogicAtomWindow.GALLERY_PROMOTION_WINDOW, new Dictionary<TypeOfParam, object>()
            {
                {
                    TypeOfParam.AdditionalItem, _galleryLeagueHelper.GetLeagueWithPointsDescription(_leaderboardRewardToAdd.LeaderboardPlayerRewardData.League + 1, _leaderboardRewardToAdd.LeaderboardPlayerRewardData.Place + 1, _leaderboardData.Score)
                }
            });
        }

        private void UiManagerOnCloseGalleryPromotionWindowEvent(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            if (e.SomeFirstObject.TypeWindow == LogicAtomWindow.GALLERY_PROMOTION_WINDOW)
            {
                _uiManager.CloseWindowEvent -= UiManagerOnCloseGalleryPromotionWindowEvent;

                // The currency is granted only after the promotion window closes, with each reward
                // item tagged with the reason "leaderboard_prize".
                if (_leaderboardRewardToAdd.HasReward())
                {
                    foreach (var celebrationRewardInfo in _leaderboardRewardToAdd.GalleryRewardInfo.RewardInfoList)
                    {
                        _playerWallet.Add(CurrencyPack.FromItem(celebrationRewardInfo.Reward), new CurrencyDiffMetaData("leaderboard_prize"), false);
                    }
                }

                // The reward is consumed even when no config entry matched, so a reward without
                // prizes is not shown again.
                _leaderboardRewardsController.ConsumeReward(_leaderboardRewardToAdd.LeaderboardPlayerRewardData.LeaderboardId, _leaderboardRewardToAdd.LeaderboardPlayerRewardData.League);

                // Clearing the reward before calling CheckRewards lets the guard pass, so the next
                // available reward can start.
                _leaderboardRewardToAdd = null;

                CheckRewards();
            }
        }

        /// <summary>
        /// Bundles the stored reward record with its league config and its reward config, which may
        /// be null, for the length of the reward and promotion window chain.
        /// </summary>
        private class LeaderboardRewardToAdd
        {
            public LeaderboardRewardToAdd(LeaderboardPlayerRewardData leaderboardPlayerRewardData, GalleryLeaderboardLeagueInfo galleryLeaderboardLeagueInfo, GalleryRewardInfo galleryRewardInfo)
            {
                LeaderboardPlayerRewardData = leaderboardPlayerRewardData;
                GalleryLeaderboardLeagueInfo = galleryLeaderboardLeagueInfo;
                GalleryRewardInfo = galleryRewardInfo;
            }

            public LeaderboardPlayerRewardData LeaderboardPlayerRewardData { get; private set; }
            public GalleryLeaderboardLeagueInfo GalleryLeaderboardLeagueInfo { get; private set; }
            public GalleryRewardInfo GalleryRewardInfo { get; private set; }

            /// <summary>
            /// True when a config reward entry was found for the league and place.
            /// </summary>
            public bool HasReward()
            {
                return GalleryRewardInfo != null;
            }
        }
    }
}
