/*
 * Decides when to queue a notification offer window and remembers which offer types were shown.
 * Server variables supply two day gaps and a JSON list of offer settings, and each setting gets a
 * BaseChecksStorage whose PassedStateChanged event drives CheckOnChanged. CheckOnChanged filters
 * offers through CanShowNotificationOffer and queues a ShowWindowScenario. Opening the window
 * stamps timed offers, saves, rebuilds that type's checks and clears it from the planned list,
 * while closing it records the type and raises NotificationOfferIsShown. Saved ticks per timed
 * type are read on UpdateGameStateFromRepository and written on BeforeSavingToRepository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Common;

namespace Match3Museum
{
    public class NotificationOfferManager : INotificationOfferManager
    {
        /// <summary>
        /// Server variable holding the minimum whole-day gap between any two offers that do not
        /// ignore session time.
        /// </summary>
        private const string TIME_IN_DAYS_BETWEEN_NOTIFICATION_OFFERS_DURING_ONE_SESSION_KEY = "notification_time_in_days_between_offers_in_one_session";
        /// <summary>
        /// Server variable holding the minimum whole-day gap between two showings of the same timed
        /// offer.
        /// </summary>
        private const string TIME_IN_DAYS_BETWEEN_TWO_TIMED_OFFERS_KEY = "notification_time_in_days_between_two_timed_offers";
        /// <summary>
        /// Save key for a nested dictionary that maps offer type names to last show ticks, stored
        /// as strings.
        /// </summary>
        private const string TIMED_NOTIFICATIONS_INFO_KEY = "notification_offers_time_info";
        /// <summary>
        /// Server variable holding a JSON array of offer settings, each with its own CheckDataList.
        /// </summary>
        private const string NOTIFICATION_DESCRIPTION_LIST_KEY = "notifications_description_list";
        /// <summary>
        /// Save key for the name of the offer type whose window was last closed.
        /// </summary>
        private const string NOTIFICATION_ENABLED_TYPE = "notification_offers_enabled_type";

        /// <summary>
        /// One item per parsed NotificationSettings, pairing it with its checks storage and last
        /// show time; rebuilt on each VariablesLoaded.
        /// </summary>
        private readonly List<NotificationConfigItem> _notificationConfigItemsList = new List<NotificationConfigItem>();

        private readonly ICheckDataFactory _checkDataFactory;
        private readonly IPoolManager _poolManager;
        private readonly IMaxLevelUIRestriction _maxLevelUiRestriction;
        private readonly IGameInitializator _gameInitializator;
        private readonly IPlayerProgress _playerProgress;
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly IUIManager _uiManager;
        private readonly ISaveManager _saveManager;
        private readonly IServerVariablesLoader _serverVariablesLoader;
        private readonly IPlatformLocalNotification _platformLocalNotification;
        private readonly IScenariosQueue _scenariosQueue;

        /// <summary>
        /// Not saved, so it starts at MinValue for each manager instance, and the first offer is
        /// never blocked by the session gap.
        /// </summary>
        private DateTime _lastShowDateTime = DateTime.MinValue;

        /// <summary>
        /// Defaults used until the server variables override them.
        /// </summary>
        private int _timeInDaysBetweenNotificationOffersDuringOneSession = 5;
        private int _timeInDaysBetweenTwoTimedOffers = 14;

        private List<NotificationSettings> _notificationSettingsList = new List<NotificationSettings>();
        /// <summary>
        /// Last show ticks for timed offers as read from the save; used only to seed new config
        /// items.
        /// </summary>
        private Dictionary<NotificationOfferType, long> _timedNotificationSaveDictionary = new Dictionary<NotificationOfferType, long>();

        /// <summary>
        /// Name of the last closed offer type; written back to the save unchanged until another
        /// offer window closes.
        /// </summary>
        private string _notificationEnabledType = string.Empty;
        
        /// <summary>
        /// Types that are queued but whose window has not opened yet; CanShowNotificationOffer
        /// rejects these so one type is never queued twice.
        /// </summary>
        private List<NotificationOfferType> _plannedNotificationsList = new List<NotificationOfferType>();

        /// <summary>
        /// Raises true when the max level is reached while notifications are still disabled, and
        /// false otherwise.
        /// </summary>
        public event EventHandler<EventArgsGeneric<bool>> MaxLevelReachedNotificationStatus;
        /// <summary>
        /// Carries the offer type and whether notifications are enabled at the moment the window
        /// closes.
        /// </summary>
        public event EventHandler<EventArgsGeneric<NotificationOfferType, bool>> NotificationOfferIsShown;

        public NotificationOfferManager(ICheckDataFactory checkDataFactory, IPoolManager poolManager,
            IMaxLevelUIRestriction maxLevelUiRestriction,
            IGameInitializator gameInitializator, IPlayerProgress playerProgress, IServerTimeLoader serverTimeLoader,
            IUIManager uiManager, ISaveManager saveManager, IServerVariablesLoader serverVariablesLoader,
            IPlatformLocalNotification platformLocalNotification, IScenariosQueue scenariosQueue)
        {
            _checkDataFactory = checkDataFactory;
            _poolManager = poolManager;
            _maxLevelUiRestriction = maxLevelUiRestriction;
            _gameInitializator = gameInitializator;
            _playerProgress = playerProgress;
            _serverTimeLoader = serverTimeLoader;
            _uiManager = uiManager;
            _saveManager = saveManager;
            _serverVariablesLoader = serverVariablesLoader;
            _platformLocalNotification = platformLocalNotification;
            _scenariosQueue = scenariosQueue;

            // The handlers below wire the whole flow; nothing else in this class starts a check or
            // a save.
            _gameInitializator.GameInitialized += GameInitializatorOnGameInitialized;
            _gameInitializator.UpdateGameStateFromRepository += GameInitializatorOnUpdateGameState;
            _playerProgress.NotificationsStatusChanged += PlayerProgressOnNotificationsStatusChanged;
            _saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
            _serverVariablesLoader.VariablesLoaded += ServerVariablesLoaderOnVariablesLoaded;
            _uiManager.OpenWindowEvent += UiManagerOnOpenWindowEvent;
            _uiManager.CloseWindowEvent += UiManagerOnCloseWindowEvent;
        }

        private void ServerVariablesLoaderOnVariablesLoaded(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // If the session key is present, its value goes to both gaps, and the timed key,
            // checked next, can then replace the timed gap. Example: session 3 alone gives 3 and
            // 3, and session 3 plus timed 10 gives 3 and 10.
            if (e.SomeObject.HasKey(TIME_IN_DAYS_BETWEEN_NOTIFICATION_OFFERS_DURING_ONE_SESSION_KEY))
            {
                _timeInDaysBetweenNotificationOffersDuringOneSession =
                    _timeInDaysBetweenTwoTimedOffers =
                        e.SomeObject.Get(TIME_IN_DAYS_BETWEEN_NOTIFICATION_OFFERS_DURING_ONE_SESSION_KEY, 0);
            }

            if (e.SomeObject.HasKey(TIME_IN_DAYS_BETWEEN_TWO_TIMED_OFFERS_KEY))
            {
                _timeInDaysBetweenTwoTimedOffers = e.SomeObject.Get(TIME_IN_DAYS_BETWEEN_TWO_TIMED_OFFERS_KEY, 0);
            }

            // The settings list is cleared only when this key exists, so without it the previous
            // settings are kept and rebuilt into config items below.
            if (e.SomeObject.HasKey(NOTIFICATION_DESCRIPTION_LIST_KEY))
            {
                string notificationDescriptionList =
                    e.SomeObject.Get(NOTIFICATION_DESCRIPTION_LIST_KEY, string.Empty);
                _notificationSettingsList.Clear();

                // Expects a JSON array of objects; each field is read through ToString and then
                // parsed, so enum fields must be integer text and flags must be text that
                // bool.Parse accepts.
                var parsedContent = MiniJSON.jsonDecode(notificationDescriptionList.ToString());
                foreach (Dictionary<string, object> notificationDictionary in parsedContent as List<object>)
                {
                    List<CheckData> checkDataList = new List<CheckData>();
                    // Each entry in CheckDataList becomes a CheckData, which BaseChecksStorage
                    // later turns into a check through the factory.
                    foreach (Dictionary<string, object> checkData in notificationDictionary["CheckDataList"] as List<object>)
                    {
                        CheckData checkData1 = new CheckData
                        {
                            name = checkData["name"].ToString(),
                            value = checkData["value"],
                            compare = checkData["compare"].ToString(),
                            selection = checkData["selection"].ToString(),
                            valueType = checkData["valueType"].ToString(),
                        };
                        checkDataList.Add(checkData1);
                    }

                    // Argument order must match the NotificationSettings constructor: type,
                    // description key, tip key, checks, view type, then the four flags.
                    NotificationSettings notificationSettings = new NotificationSettings(
                        (NotificationOfferType) int.Parse(notificationDictionary["NotificationType"].ToString()),
                        notificationDictionary["DescriptionKey"].ToString(),
                        notificationDictionary["TipKey"].ToString(),
                        checkDataList,
                        (NotificationViewType) int.Parse(notificationDictionary["ViewType"].ToString()),
                        bool.Parse(notificationDictionary["CheckInManager"].ToString()),
                        bool.Parse(notificationDictionary["IsTimedModification"].ToString()),
                        bool.Parse(notificationDictionary["ShowOnEnableState"].ToString()),
                        bool.Parse(notificationDictionary["IgnoreSessionTime"].ToString()));
                    _notificationSettingsList.Add(notificationSettings);
                }
            }
            
            // The config items are rebuilt on every VariablesLoaded event. The last shown times come
            // from the save dictionary, so the saved state must be loaded before the server
            // variables for timed offers to keep their spacing.
            foreach (NotificationConfigItem notificationConfigItem in _notificationConfigItemsList)
            {
                // Old storages are detached first so that their later events cannot reach
                // CheckOnChanged after the list is replaced.
                notificationConfigItem.ChecksStorage.PassedStateChanged -= CheckOnChanged;
                notificationConfigItem.ChecksStorage.Unsubscribe();
            }
            _notificationConfigItemsList.Clear();

            foreach (NotificationSettings notificationSettings in _notificationSettingsList)
            {
                IBaseChecksStorage baseChecksStorage = CreateChecksStorageForNotification(notificationSettings);

                // A saved tick value becomes the item's last show time, and a type without one
                // starts at MinValue, which counts as never shown.
                _notificationConfigItemsList.Add(new NotificationConfigItem(notificationSettings, baseChecksStorage,
                    _timedNotificationSaveDictionary.ContainsKey(notificationSettings.NotificationOfferType)
                        ? new DateTime(_timedNotificationSaveDictionary[notificationSettings.NotificationOfferType])
                        : DateTime.MinValue));
            }

            foreach (NotificationConfigItem notificationConfigItem in _notificationConfigItemsList)
            {
                // The handler is attached before Subscribe because Subscribe can raise
                // PassedStateChanged at once when all checks already pass, and that first event
                // must not be lost.
                notificationConfigItem.ChecksStorage.PassedStateChanged += CheckOnChanged;
                notificationConfigItem.ChecksStorage.Subscribe();
            }
        }

        private IBaseChecksStorage CreateChecksStorageForNotification(NotificationSettings notificationSettings)
        {
            // Each storage is created through the pool and identified by the offer type name,
            // using that offer's check data.
            BaseChecksStorage baseChecksStorage = _poolManager.Create<BaseChecksStorage>(notificationSettings.NotificationOfferType.ToString(), notificationSettings.CheckDataList);
            return baseChecksStorage;
        }

        private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The save is authoritative, so earlier entries are dropped before reading.
            _timedNotificationSaveDictionary.Clear();

            IDataRepository timedOfferRepository = e.SomeObject.GetNestedRepository(TIMED_NOTIFICATIONS_INFO_KEY);
            Dictionary<string, object> rawDictionary = timedOfferRepository.GetRawDictionary();
            foreach (KeyValuePair<string, object> pair in rawDictionary)
            {
                // Only keys that exactly match an enum name are kept; other keys are skipped
                // without error.
                if (Enum.IsDefined(typeof(NotificationOfferType), pair.Key))
                {
                    NotificationOfferType notificationOfferType =
                        (NotificationOfferType) Enum.Parse(typeof(NotificationOfferType), pair.Key);
                    // Values are tick counts written as strings by SaveManagerOnBeforeSaving, and
                    // they are parsed back to long here.
                    long ticks = long.Parse(pair.Value.ToString());
                    _timedNotificationSaveDictionary[notificationOfferType] = ticks;
                }
            }

            _notificationEnabledType = e.SomeObject.Get(NOTIFICATION_ENABLED_TYPE, string.Empty);
        }

        private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            IDataRepository dataRepository = e.SomeObject;
            Dictionary<string, object> timeDictionary = new Dictionary<string, object>();
            // Only timed offers are written, each as its type name mapped to LastShowDateTime
            // ticks; a timed offer never shown writes MinValue ticks, which is 0.
            foreach (NotificationConfigItem notificationConfigItem in _notificationConfigItemsList.Where(t => t.NotificationSettings.IsTimedModification))
            {
                timeDictionary.Add(notificationConfigItem.NotificationSettings.NotificationOfferType.ToString(), notificationConfigItem.LastShowDateTime.Ticks.ToString());
            }
            
            dataRepository.Put(TIMED_NOTIFICATIONS_INFO_KEY, timeDictionary);
            dataRepository.Put(NOTIFICATION_ENABLED_TYPE, _notificationEnabledType);
        }

        private void PlayerProgressOnNotificationsStatusChanged(object sender, EventArgsGeneric<bool> eventArgsGeneric)
        {
            CheckIfMaxLevelIsReached();
        }

        private void GameInitializatorOnGameInitialized(object sender, EventArgs eventArgs)
        {
            CheckIfMaxLevelIsReached();

            // The max level listener is attached only after the first check, so later level
            // changes re-raise the status.
            _maxLevelUiRestriction.MaxLevelReached += MaxLevelUiRestrictionOnMaxLevelReached;
        }

        private void MaxLevelUiRestrictionOnMaxLevelReached(object sender, EventArgs eventArgs)
        {
            CheckIfMaxLevelIsReached();
        }

        private void CheckIfMaxLevelIsReached()
        {
            // Example: max level reached with notifications off sends true, and turning
            // notifications on sends false on the next status change.
            MaxLevelReachedNotificationStatus?.Invoke(this,
                new EventArgsGeneric<bool>(_maxLevelUiRestriction.IsMaxLevelReached && !_playerProgress.IsNotificationsEnabled));
        }

        private void CheckOnChanged(object sender, EventArgs eventArgs)
        {
            // Every config item is re-evaluated on any storage change, not only the sender's. Once
            // one offer is shown, _lastShowDateTime and the planned list block the later items in
            // the same loop.
            foreach (NotificationConfigItem notificationConfigItem in _notificationConfigItemsList)
            {
                if (notificationConfigItem.NotificationSettings.CheckInManager &&
                    notificationConfigItem.AllChecksPassed() &&
                    CanShowNotificationOffer(notificationConfigItem.NotificationSettings))
                {
                    ShowNotificationOfferIfCan(notificationConfigItem.NotificationSettings);
                }
            }
        }

        private bool CanShowNotificationOffer(NotificationSettings notificationSettings)
        {
            // TimeSpan.Days truncates, so with a 5-day gap an offer shown 4 days 23 hours ago
            // gives 4 and is rejected. If the server time is earlier than the last show, Days is
            // negative and the offer is also rejected.
            if (!notificationSettings.IgnoreSessionTime)
            {
                TimeSpan timeSpan = _serverTimeLoader.CurrentTime - _lastShowDateTime;
                if (timeSpan.Days < _timeInDaysBetweenNotificationOffersDuringOneSession)
                {
                    return false;
                }
            }

            // Each offer targets one notification state, so an offer meant for disabled
            // notifications stops once they are enabled.
            if (_playerProgress.IsNotificationsEnabled != notificationSettings.ShowOnEnableState)
            {
                return false;
            }

            if (notificationSettings.IsTimedModification)
            {
                // First needs a config item for this type to exist, which holds when settings come
                // from the same parsed list.
                NotificationConfigItem notificationConfigItem = _notificationConfigItemsList.First(t =>
                    t.NotificationSettings.NotificationOfferType ==
                    notificationSettings.NotificationOfferType);

                // A never shown timed offer has MinValue as its time, so the difference is huge
                // and it passes. With the default 14 days, one shown 13 days ago is rejected.
                int days = (_serverTimeLoader.CurrentTime - notificationConfigItem.LastShowDateTime).Days;
                if (days < _timeInDaysBetweenTwoTimedOffers)
                {
                    return false;
                }
            }

            if (_plannedNotificationsList.Contains(notificationSettings.NotificationOfferType))
            {
                return false;
            }

            return true;
        }

        private void ShowNotificationOfferIfCan(NotificationSettings notificationSettings)
        {
            // The check is repeated because CheckOnChanged may have shown another offer in the
            // same pass, which changes the session time and the planned list.
            if (!CanShowNotificationOffer(notificationSettings))
            {
                return;
            }

            ShowNotificationOffer(notificationSettings);
        }

        private void ShowNotificationOffer(NotificationSettings notificationSettings)
        {
            // The window receives the description key, tip key, view type and offer type as
            // parameters. The close and open handlers read the offer type back from the window
            // controller.
            IScenario showNotificationOfferScenario = _poolManager.Create<ShowWindowScenario>(LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW,
                new Dictionary<TypeOfParam, object>
                {
                    { TypeOfParam.Text, notificationSettings.DescriptionKey },
                    { TypeOfParam.Item, notificationSettings.TipKey },
                    { TypeOfParam.Mode, notificationSettings.ViewType },
                    { TypeOfParam.AdditionalItem, notificationSettings.NotificationOfferType },
                }, true);

            // Marked before queuing: a window that opens at once rebuilds the checks, which would
            // queue the offer again.
            _plannedNotificationsList.Add(notificationSettings.NotificationOfferType);
            
            // Offers that ignore session time neither check nor move the shared session timestamp.
            if (!notificationSettings.IgnoreSessionTime)
            {
                _lastShowDateTime = _serverTimeLoader.CurrentTime;
            }

            // Queued with priority Level4, and it waits until both pooled conditions hold: the HUD
            // top window condition and the no level loading condition.
            _scenariosQueue.AddScenario(new ExtendedScenario(showNotificationOfferScenario,
                new MultiplePopupCondition(
                    new List<IScenarioCondition>
                {
                    _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                    _poolManager.Create<NoLoadingLevelCondition>(),
                }),
                new ScenarioPriority(UIQueuePriority.Level4)));
        }

        private void UiManagerOnCloseWindowEvent(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            // Only the global notifications window is handled; the closed window must be a
            // GlobalNotificationsWindowController to provide the offer type.
            if (e.SomeFirstObject != null && e.SomeFirstObject.TypeWindow == LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW)
            {
                var notificationsWindowController = e.SomeFirstObject as GlobalNotificationsWindowController;
                NotificationOfferType notificationOfferType = notificationsWindowController.NotificationOfferType;
                
                // Kept until the next save and written under NOTIFICATION_ENABLED_TYPE.
                _notificationEnabledType = notificationOfferType.ToString();

                OnNotificationOfferIsShown(notificationOfferType);
            }
        }

        private void OnNotificationOfferIsShown(NotificationOfferType notificationOfferType)
        {
            // The enabled flag is read at close time, so it reflects a change made while the
            // window was open, such as a call to EnableNotifications.
            NotificationOfferIsShown?.Invoke(this, new EventArgsGeneric<NotificationOfferType, bool>(notificationOfferType, _playerProgress.IsNotificationsEnabled));
        }

        private void UiManagerOnOpenWindowEvent(object sender, EventArgsGeneric<IWindow> e)
        {
            if (e.SomeObject != null && e.SomeObject.TypeWindow == LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW)
            {
                var notificationsWindowController = e.SomeObject as GlobalNotificationsWindowController;
                NotificationOfferType notificationType = notificationsWindowController.NotificationOfferType;
                
                // First needs settings for the shown type, which holds while the settings list
                // still contains the type that was queued.
                NotificationSettings notificationSettings = _notificationSettingsList.First(t => t.NotificationOfferType == notificationType);
                if (notificationSettings.IsTimedModification)
                {
                    NotificationConfigItem notificationConfigItem = _notificationConfigItemsList.First(t =>
                        t.NotificationSettings.NotificationOfferType == notificationType);
                    // Stamped at open time rather than at close time, and saved at once so the
                    // timed gap survives a restart even if the window is never closed.
                    notificationConfigItem.SetNotificationTime(_serverTimeLoader.CurrentTime.Ticks);
                    
                    _saveManager.Save(false, false);
                }

                // The items are copied to a list first because their storages are replaced inside
                // the loops.
                List<NotificationConfigItem> configItems = _notificationConfigItemsList.Where(t =>
                    t.NotificationSettings.NotificationOfferType ==
                    notificationType).ToList();
                foreach (NotificationConfigItem notificationConfigItem in configItems)
                {
                    notificationConfigItem.ChecksStorage.PassedStateChanged -= CheckOnChanged;
                    notificationConfigItem.ChecksStorage.Unsubscribe();   
                }
                
                foreach (NotificationConfigItem notificationConfigItem in configItems)
                {
                    // A fresh storage starts with its passed state false, so checks that already
                    // pass raise PassedStateChanged again during Subscribe. The type is still in
                    // the planned list at that point, so the offer is not queued again.
                    notificationConfigItem.ReplaceChecksStorage(CreateChecksStorageForNotification(notificationSettings));
                    notificationConfigItem.ChecksStorage.PassedStateChanged += CheckOnChanged;
                    notificationConfigItem.ChecksStorage.Subscribe();
                }

                // Removed last, after the rebuild, for the reason given on the rebuild above.
                _plannedNotificationsList.Remove(notificationType);
            }
        }

        /// <summary>
        /// Skips CanShowNotificationOffer entirely but still marks the type as planned and moves
        /// the session time. First needs settings for the type.
        /// </summary>
        public void ShowNotificationOffer(NotificationOfferType notificationOfferType)
        {
            ShowNotificationOffer(_notificationSettingsList.First(t => t.NotificationOfferType == notificationOfferType));
        }

        /// <summary>
        /// The flag is set before registering with the platform's local notifications.
        /// </summary>
        public void EnableNotifications()
        {
            _playerProgress.IsNotificationsEnabled = true;
            _platformLocalNotification.Register();
        }

        /// <summary>
        /// Times come from the save dictionary and from the stamp in UiManagerOnOpenWindowEvent for
        /// timed offers; a type without either reports false.
        /// </summary>
        public bool WasOfferShown(NotificationOfferType notificationOfferType)
        {
            return _notificationConfigItemsList.Any(t => t.NotificationSettings.NotificationOfferType == notificationOfferType &&
                                                         t.LastShowDateTime != DateTime.MinValue);
        }
    }

    /// <summary>
    /// Holds the ordered checks for one offer and reports a single passed state. Checks are
    /// subscribed lazily, one after another, until the first check that fails.
    /// </summary>
    public class BaseChecksStorage : IBaseChecksStorage
    {
        public event EventHandler PassedStateChanged;

        private List<CheckBase> _checksList;

        /// <summary>
        /// Maps each check index to the check that is currently subscribed, or to null when it is
        /// not. Every index from 0 to count minus 1 is present from construction.
        /// </summary>
        private readonly Dictionary<int, CheckBase> _currentChecksListDictionary = new Dictionary<int, CheckBase>();

        /// <summary>
        /// Evaluates every check, whether it is subscribed or not, and is true for an empty list.
        /// </summary>
        public bool IsPassed => _checksList.All(t => t.Passed());

        /// <summary>
        /// Starts false, so the first report of passing always raises PassedStateChanged.
        /// </summary>
        private bool _isPassed;
        private string _id;

        public BaseChecksStorage(string id, ICheckDataFactory checkDataFactory, List<CheckData> checkDataList)
        {
            _id = id;
            List<CheckBase> checkBases = new List<CheckBase>();
            // Checks that the factory cannot create, returned as null, are dropped, so indexes
            // follow the created checks and not the input data.
            foreach (CheckData checkData in checkDataList)
            {
                CheckBase check = checkDataFactory.CreateCheck(checkData);
                if (check != null)
                {
                    checkBases.Add(check);   
                }
            }

            _checksList = checkBases;

            for (int i = 0; i < _checksList.Count; i++)
            {
                _currentChecksListDictionary.Add(i, null);
            }
        }

        public bool HasConditions => _checksList.Any();

        public void Subscribe()
        {
            // Subscribes in order and stops after the first failing check. Example: with c0
            // passing and c1 failing, c0 and c1 are subscribed and c2 stays null.
            foreach (CheckBase check in _checksList)
            {
                check.Subscribe();
                check.Changed += CheckOnChanged;

                int index = _checksList.IndexOf(check);
                _currentChecksListDictionary[index] = check;

                if (!check.Passed())
                {
                    break;
                }
            }

            // With no checks, All is true and the storage reports passed at once.
            CheckIsPassed(_checksList.All(t => t.Passed()));
        }

        private void CheckOnChanged(object sender, EventArgs eventArgs)
        {
            bool canExecute = true;

            // Walks from the start: a subscribed check that fails stops the walk, and a null slot
            // is subscribed on demand. Example: c0 and c1 pass, so c2 is subscribed and, if it
            // fails, the walk stops at index 2.
            int index = 0;
            for (; index < _currentChecksListDictionary.Count; index++)
            {
                CheckBase check = _currentChecksListDictionary[index];
                if (check != null && !check.Passed())
                {
                    canExecute = false;
                    break;
                }

                if (check == null)
                {
                    check = _checksList[index];

                    check.Subscribe();
                    check.Changed += CheckOnChanged;

                    _currentChecksListDictionary[index] = check;

                    if (!check.Passed())
                    {
                        canExecute = false;
                        break;
                    }
                }
            }

            // Skips past the failing check so it stays subscribed to report its recovery. When no
            // break happened, index already equals the count and the loop below does nothing.
            index++;

            // Checks after the first failure are unsubscribed and reset to null. Example: if c0
            // fails, c1 and c2 are detached and are only subscribed again after c0 passes.
            for (; index < _currentChecksListDictionary.Count; index++)
            {
                if (_currentChecksListDictionary[index] != null)
                {
                    CheckBase check = _currentChecksListDictionary[index];
                    check.Changed -= CheckOnChanged;
                    check.Unsubscribe();
                    _currentChecksListDictionary[index] = null;
                }
            }

            CheckIsPassed(canExecute);
        }

        private void CheckIsPassed(bool canExecute)
        {
            bool isPassed = canExecute;

            // Raises the event only on a real change, so repeated check events with the same
            // outcome stay silent.
            if (_isPassed != isPassed)
            {
                _isPassed = isPassed;
                OnPassedStateChanged();
            }
        }

        private void OnPassedStateChanged()
        {
            PassedStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Unsubscribe()
        {
            Clear();
        }

        private void Clear()
        {
            // Detaches every check and empties the list; the index dictionary keeps its entries.
            foreach (CheckBase check in _checksList)
            {
                check.Changed -= CheckOnChanged;
                check.Unsubscribe();
            }
            _checksList.Clear();
        }
    }
}
