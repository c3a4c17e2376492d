/*
 * Creates, stacks and closes window controllers for logic atoms, and passes their UI events on as
 * this manager's events. CreateWindow builds a controller through the pool manager from the
 * Controllers and Arguments tables, or reuses a kept one. It gives the controller a fresh binder
 * whose pre and main callbacks raise this manager's events, inserts it into _windows below the
 * first modal window unless it is modal itself, and shows it. A window's CloseWindow event removes
 * it and its bindings and recomputes the top window. Initialize must run first: it hooks the
 * per-tick escape check and builds the kept windows. Lookups search _windows from the end, so the
 * match nearest the top wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts._ipml.UI;
using Assets.scripts._ipml.UI.NewYear2019;
using Assets.scripts.Common.Gallery.Visual.Windows;
using Common;
using LocalizationSystem;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Opens the controller the table names for a logic atom; modal windows stay on top of the
    /// stack. Escape goes to the top window unless a blocker or the window holds it.
    /// </summary>
    public class UIManager : IUIManager, IEscapeEventsManager
    {
        /// <summary>
        /// One instance is shared by every call that passes no args.
        /// </summary>
        public static readonly Dictionary<TypeOfParam, object> EmptyArgs = new Dictionary<TypeOfParam, object>();

        /// <summary>
        /// The controller of each window; a window with none here opens as an empty window.
        /// </summary>
        private static readonly Dictionary<LogicAtomWindow, Type> Controllers = new Dictionary<LogicAtomWindow, Type>
        {
            { LogicAtomWindow.ADD_BATS_WINDOW, typeof(AddBatsWindowController) },
            { LogicAtomWindow.ADD_DINO_CURRENCY_WINDOW, typeof(AddEventCurrencyWindowController) },
            { LogicAtomWindow.ADD_HEARTS_2019_WINDOW, typeof(AddEventCurrencyWindowController) },
            { LogicAtomWindow.ADD_HEARTS_WINDOW, typeof(AddEventCurrencyWindowController) },
            { LogicAtomWindow.ADD_SNOWFLAKES2019_WINDOW, typeof(AddEventCurrencyWindowController) },
            { LogicAtomWindow.ADD_SNOWFLAKES_WINDOW, typeof(AddEventCurrencyWindowController) },
            { LogicAtomWindow.ADD_STARS_WINDOW, typeof(AddEventCurrencyWindowController) },
            { LogicAtomWindow.CHARACTERS_INFO_WINDOW, typeof(CharactersInfoWindowController) },
            { LogicAtomWindow.FACEBOOK_COMMUNITY_WINDOW, typeof(FacebookCommunityWindowController) },
            { LogicAtomWindow.FOUND_ARTEFACTS_WINDOW, typeof(Common.FoundArtifactsWindowController) },
            { LogicAtomWindow.GALLERY_COMING_SOON_WINDOW, typeof(GalleryComingSoonWindowController) },
            { LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW, typeof(GalleryFloorClosedWindowController) },
            { LogicAtomWindow.GALLERY_LEADERBOARD, typeof(GalleryLeaderboardWindowController) },
            { LogicAtomWindow.GALLERY_LEADERBOARD_INFO, typeof(InfoWindowController) },
            { LogicAtomWindow.GALLERY_LEADERBOARD_NAME, typeof(GalleryLeaderboardNameWindowController) },
            { LogicAtomWindow.GALLERY_PROMOTION_WINDOW, typeof(GalleryPromotionWindowController) },
            { LogicAtomWindow.GALLERY_WELCOME, typeof(GalleryWelcomeWindowController) },
            { LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW, typeof(GlobalNotificationsWindowController) },
            { LogicAtomWindow.HUD, typeof(HudWindowController) },
            { LogicAtomWindow.HALLOWEEN_EVENT_WINDOW, typeof(HalloweenWindowController) },
            { LogicAtomWindow.INVITE_FRIENDS_WINDOW, typeof(InviteFriendsWindowController) },
            { LogicAtomWindow.INVITE_FRIENDS_REWARD_WINDOW, typeof(InviteFriendsRewardWindowController) },
            { LogicAtomWindow.INVITED_FRIEND_REWARD_WINDOW, typeof(InvitedFriendRewardWindowController) },
            { LogicAtomWindow.JURASSIC_HALL_START_WINDOW, typeof(InfoWindowController) },
            { LogicAtomWindow.JURASSIC_HALL_END_WINDOW, typeof(InfoWindowController) },
            { LogicAtomWindow.JURASSIC_HALL_EVENT_WINDOW, typeof(CelebrationWindowController) },
            { LogicAtomWindow.MATCH3_WINDOW, typeof(Match3WindowController) },
            { LogicAtomWindow.HALLOWEEN_EVENT_START_WINDOW, typeof(HalloweenStartWindowController) },
            { LogicAtomWindow.HALLOWEEN_EVENT_END_WINDOW, typeof(HalloweenEndWindowController) },
            { LogicAtomWindow.OBJECTIVE_WINDOW, typeof(ObjectiveWindowController) },
            { LogicAtomWindow.OPEN_CHEST_WINDOW, typeof(OpenChestWindowController) },
            { LogicAtomWindow.NEWYEAR2019_EVENT_WINDOW, typeof(Assets.scripts._ipml.UI.NewYear2019WindowController) },
            { LogicAtomWindow.NEWYEAR2019_EVENT_START_WINDOW, typeof(NewYear2019StartWindowController) },
            { LogicAtomWindow.NEWYEAR2019_EVENT_END_WINDOW, typeof(NewYear2019EndWindowController) },
            { LogicAtomWindow.NEWYEAR2019_EVENT_MULTIPLIER_WINDOW, typeof(NewYear2019SnowflakesMultiplierWindowController) },
            { LogicAtomWindow.POSEIDON_RESTORATION_WINDOW, typeof(RestorationWindowController) },
            { LogicAtomWindow.RESTORATION_FINISHED_WINDOW, typeof(RestorationFinishedWindowController) },
            { LogicAtomWindow.RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_WINDOW, typeof(RestartFirstChapterProgressRevertedWindowController) },
            { LogicAtomWindow.REWARD_WINDOW, typeof(RewardWindowController) },
            { LogicAtomWindow.THANKS_FOR_WATCHING_WINDOW, typeof(ThanksForWatchingWindowController) },
            { LogicAtomWindow.TUTORIAL_WINDOW, typeof(TutorialWindowController) },
            { LogicAtomWindow.VALENTINE_2019_WINDOW, typeof(Valentine2019WindowController) },
            { LogicAtomWindow.VALENTINE_2019_START_WINDOW, typeof(Valentine2019StartWindowController) },
            { LogicAtomWindow.VALENTINE_2019_END_WINDOW, typeof(Valentine2019EndWindowController) },
            { LogicAtomWindow.VALENTINE_INTRO_WINDOW, typeof(InfoWindowController) },
            { LogicAtomWindow.VALENTINE_END_WINDOW, typeof(InfoWindowController) },
            { LogicAtomWindow.VALENTINE_WINDOW, typeof(CelebrationWindowController) },
            { LogicAtomWindow.WARNING_EXIT_WINDOW, typeof(WarningExitWindowController) },
        };

        /// <summary>
        /// The construction arguments after the atom, for the controllers that serve several windows.
        /// </summary>
        private static readonly Dictionary<LogicAtomWindow, object[]> Arguments = new Dictionary<LogicAtomWindow, object[]>
        {
            { LogicAtomWindow.ADD_DINO_CURRENCY_WINDOW, new object[] { "AddStarsWindowDino" } },
            { LogicAtomWindow.ADD_HEARTS_2019_WINDOW, new object[] { "AddStarsWindowHearts2019" } },
            { LogicAtomWindow.ADD_HEARTS_WINDOW, new object[] { "AddStarsWindowHearts" } },
            { LogicAtomWindow.ADD_SNOWFLAKES2019_WINDOW, new object[] { "AddStarsWindowSnowflakes2019" } },
            { LogicAtomWindow.ADD_SNOWFLAKES_WINDOW, new object[] { "AddStarsWindowSnowflakes" } },
            { LogicAtomWindow.ADD_STARS_WINDOW, new object[] { "AddStarsWindow" } },
            { LogicAtomWindow.GALLERY_LEADERBOARD_INFO, new object[] { "gallery_leaderboard_info_title", "gallery_leaderboard_info_text" } },
            { LogicAtomWindow.JURASSIC_HALL_START_WINDOW, new object[] { "jurassic_hall_start_title", "jurassic_hall_start_text" } },
            { LogicAtomWindow.JURASSIC_HALL_END_WINDOW, new object[] { "jurassic_hall_end_title", "jurassic_hall_end_text" } },
            { LogicAtomWindow.JURASSIC_HALL_EVENT_WINDOW, new object[] { CelebrationType.JurassicHall, CurrencyItemType.DinoEggs, LogicAtomWindow.ADD_DINO_CURRENCY_WINDOW, "JurassicHallWindow" } },
            { LogicAtomWindow.VALENTINE_INTRO_WINDOW, new object[] { "valentine_intro_title", "valentine_intro_text" } },
            { LogicAtomWindow.VALENTINE_END_WINDOW, new object[] { "valentine_end_title", "valentine_end_text" } },
            { LogicAtomWindow.VALENTINE_WINDOW, new object[] { CelebrationType.Valentine, CurrencyItemType.Hearts, LogicAtomWindow.ADD_HEARTS_WINDOW, "ValentineWindow" } },
        };

        /// <summary>
        /// Windows whose controller is made once, as the UI manager starts, and shown again at each
        /// opening: others hold it before it opens (the wardrobe's badges follow the objective
        /// window's tabs).
        /// </summary>
        private static readonly LogicAtomWindow[] KeptWindows = { LogicAtomWindow.OBJECTIVE_WINDOW };

        /// <summary>
        /// Kept controllers stay here while closed, so GetWindow can return one even when it is not
        /// in _windows.
        /// </summary>
        private readonly Dictionary<LogicAtomWindow, Window> _keptWindows = new Dictionary<LogicAtomWindow, Window>();
        private readonly IPoolManager _poolManager;
        private readonly ILocalizationManager _localizationManager;
        private readonly IGameLoop _gameLoop;
        /// <summary>
        /// The stack in drawing order: non-modal windows first, modal ones after, with the top at
        /// the end. The insertion in CreateWindow keeps this order.
        /// </summary>
        private readonly List<Window> _windows = new List<Window>();
        /// <summary>
        /// Each open window's binder bindings. CreateWindow sets an entry for every window it
        /// inserts, and HandleCloseWindow removes it.
        /// </summary>
        private readonly Dictionary<Window, Dictionary<ComplexKey<EventSources>, Action>> _bindings = new Dictionary<Window, Dictionary<ComplexKey<EventSources>, Action>>();
        /// <summary>
        /// Because this is a set, a blocker added twice needs only one removal. Escape is ignored
        /// while any blocker is present.
        /// </summary>
        private readonly HashSet<EscapeEventsBlocker> _blockers = new HashSet<EscapeEventsBlocker>();
        /// <summary>
        /// The top window last reported, so the change events fire only when the top really
        /// changes.
        /// </summary>
        private IWindow _topWindow;

        public UIManager(IPoolManager poolManager, ILocalizationManager localizationManager, IGameLoop gameLoop)
        {
            _poolManager = poolManager;
            _localizationManager = localizationManager;
            _gameLoop = gameLoop;
        }

        public event EventHandler Initialized;
        public event EventHandler<EventArgsGeneric<IWindow>> OpenWindowEvent;
        public event EventHandler<EventArgsGeneric<IWindow>> BeforeCloseWindow;
        public event EventHandler<EventArgsGeneric<IWindow, LogicAtomWindowResult>> CloseWindowEvent;
        public event EventHandler<EventArgsGeneric<IWindow>> TopWindowChanged;
        public event EventHandler<EventArgsGeneric<IWindow>> AfterTopWindowChanged;
        public event EventHandler<EventArgsGeneric<EventSources>> EventFromEventSource;
        public event EventHandler<EventArgsGeneric<EventSources, int>> EventFromEventSourceWithParam;
        public event EventHandler<EventArgsGeneric<EventSources, int>> PreEventFromEventSourceWithParam;
        public event EventHandler EscapeClick;

        public bool IsInitialized { get; private set; }

        public void Initialize()
        {
            // From here on, every game-loop tick checks the Escape key.
            _gameLoop.Tick += HandleTick;
            foreach (var type in KeptWindows)
            {
                _keptWindows[type] = NewWindow(type);
                // A kept controller starts marked closed, so it counts as not showing until
                // CreateWindow opens it.
                _keptWindows[type].IsClosed = true;
            }
            IsInitialized = true;
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        public IWindow CreateWindow(LogicAtomWindow type, Dictionary<TypeOfParam, object> args = null, int id = 0, bool isModal = false)
        {
            Window window;
            if (_keptWindows.TryGetValue(type, out window))
            {
                // A kept controller is closed before reuse. IsClosed is then cleared so the check
                // after Show treats it as open unless Show closes it again.
                window.Close();
                window.IsClosed = false;
            }
            else
            {
                window = NewWindow(type);
            }
            window.Id = id;
            // The window's own IsModal makes it modal even when the caller passes false.
            window.Modal = isModal || window.IsModal;
            // Every showing gets a new binder, and its bindings are stored for
            // GetDictionaryWithBindingsForWindowType.
            var binder = new UIBinder<EventSources>(RaisePreEvent, RaiseEvent);
            _bindings[window] = binder.Bindings;
            // HandleCloseWindow removes this handler again, so each showing subscribes once.
            window.CloseWindow += HandleCloseWindow;

            // Example: stack [A, B, M] with M modal. A new non-modal C goes in at index 2, giving
            // [A, B, C, M]. A new modal N is appended. With no modal window, index is -1 and the
            // window is appended.
            var index = _windows.FindIndex(w => w.Modal);
            _windows.Insert(window.Modal || index < 0 ? _windows.Count : index, window);

            // The window is already on the stack while it shows, so lookups made during Show find
            // it.
            window.Show(binder, _localizationManager, args ?? EmptyArgs);
            // If Show closed the window, there is no open event and no top update.
            if (!window.IsClosed)
            {
                OpenWindowEvent?.Invoke(this, new EventArgsGeneric<IWindow>(window));
                UpdateTopWindow();
            }
            return window;
        }

        private Window NewWindow(LogicAtomWindow type)
        {
            Type controller;
            object[] arguments;
            // An atom missing from Controllers gets EmptyWindowController. The atom is always the
            // first constructor argument, followed by its Arguments entry if it has one. For
            // example, ADD_HEARTS_WINDOW constructs AddEventCurrencyWindowController(atom,
            // "AddStarsWindowHearts").
            var window = (Window)_poolManager.Create(Controllers.TryGetValue(type, out controller) ? controller : typeof(EmptyWindowController),
                new object[] { type }.Concat(Arguments.TryGetValue(type, out arguments) ? arguments : new object[0]).ToArray());
            window.SetType(type);
            window.UIManager = this;
            return window;
        }

        public void CloseWindow(LogicAtomWindow type)
        {
            // Closes only the match nearest the top, with result Undefined, and does nothing when
            // there is none. GetWindow may also return a kept controller that is off the stack.
            GetWindow(type)?.Close(LogicAtomWindowResult.Undefined);
        }

        public void ShowWindow(LogicAtomWindow type, int id = 0)
        {
            // Type and id must both match. If none matches, the window is created with empty args
            // as non-modal. A match that is already visible is left alone.
            var window = _windows.LastOrDefault(w => w.TypeWindow == type && w.Id == id);
            if (window == null)
            {
                CreateWindow(type, EmptyArgs, id);
            }
            else if (window.IsHidden)
            {
                window.SetHidden(false);
            }
        }

        public void HideWindow(LogicAtomWindow type, int id = 0)
        {
            // Hides only the match nearest the top; nothing happens when there is none.
            _windows.LastOrDefault(w => w.TypeWindow == type && w.Id == id)?.SetHidden(true);
        }

        public IWindow GetWindow(LogicAtomWindow type)
        {
            Window kept;
            // Falls back to the kept controller even while it is closed, so the caller can get a
            // window that is not on the stack.
            return _windows.LastOrDefault(w => w.TypeWindow == type) ?? (_keptWindows.TryGetValue(type, out kept) ? kept : null);
        }

        public IWindow GetActiveWindow(LogicAtomWindow type)
        {
            // Hidden windows are skipped, so a hidden window of the type is not returned even if
            // it is open.
            return _windows.LastOrDefault(w => w.TypeWindow == type && !w.IsHidden);
        }

        public IWindow GetTopWindow()
        {
            // The last visible window on the stack. Because modal windows sit at the end, a
            // visible modal one is always top.
            return _windows.LastOrDefault(w => !w.IsHidden);
        }

        /// <summary>
        /// The world position of the element the window registered for the source and id.
        /// </summary>
        public Vector3 GetPointElement(LogicAtomWindow type, EventSources source, int id)
        {
            // Searches windows of the type in stack order and takes the last element found, which
            // comes from the window nearest the top. When none is found it returns Vector3.zero,
            // which callers cannot tell apart from a real zero position.
            var element = _windows.Where(w => w.TypeWindow == type).Select(w => w.GetManagedUIElement(source, id)).LastOrDefault(e => e != null);
            return element != null ? element.position : Vector3.zero;
        }

        public Dictionary<ComplexKey<EventSources>, Action> GetDictionaryWithBindingsForWindowType(LogicAtomWindow type)
        {
            var window = _windows.LastOrDefault(w => w.TypeWindow == type);
            // Gives null when no window of the type is on the stack. The indexer finds an entry
            // because every window in _windows got one in CreateWindow.
            return window != null ? _bindings[window] : null;
        }

        public void AddBlocker(EscapeEventsBlocker type)
        {
            _blockers.Add(type);
        }

        public void RemoveBlocker(EscapeEventsBlocker type)
        {
            _blockers.Remove(type);
        }

        internal void HandleBeforeClose(Window window)
        {
            // Raised for a window before its close goes through. Being internal, only code in this
            // assembly can call it.
            BeforeCloseWindow?.Invoke(this, new EventArgsGeneric<IWindow>(window));
        }

        private void HandleCloseWindow(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            var window = (Window)e.SomeFirstObject;
            // The handler is removed first, so a kept controller that is reused later is not
            // handled twice.
            window.CloseWindow -= HandleCloseWindow;
            _windows.Remove(window);
            _bindings.Remove(window);
            CloseWindowEvent?.Invoke(this, e);
            // The top is recomputed only after CloseWindowEvent, so its listeners still see the
            // old top as current.
            UpdateTopWindow();
        }

        internal void UpdateTopWindow()
        {
            var top = GetTopWindow();
            // The windows are compared by reference. Closing a window below the top changes
            // nothing and raises no event.
            if (top == _topWindow)
            {
                return;
            }
            _topWindow = top;
            TopWindowChanged?.Invoke(this, new EventArgsGeneric<IWindow>(top));
            // Fires after every TopWindowChanged handler has returned, with the same window. That
            // window is null when none is visible.
            AfterTopWindowChanged?.Invoke(this, new EventArgsGeneric<IWindow>(top));
        }

        private void HandleTick(object sender, EventArgs e)
        {
            var top = GetTopWindow();
            // Checks run in order: the key press, then the blockers, then the top window's
            // BlockEscape. If blocked, the press is dropped entirely.
            if (!Input.GetKeyDown(KeyCode.Escape) || _blockers.Count > 0 || top != null && top.BlockEscape)
            {
                return;
            }
            // The top window handles Escape first. The manager's EscapeClick fires only when there
            // is no top window or its EscapeClick returns false.
            if (top == null || !top.EscapeClick())
            {
                EscapeClick?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RaisePreEvent(EventSources source, int id)
        {
            // Pre events are raised only in the form that carries the id.
            PreEventFromEventSourceWithParam?.Invoke(this, new EventArgsGeneric<EventSources, int>(source, id));
        }

        private void RaiseEvent(EventSources source, int id)
        {
            // Each source event is raised twice, once without the id and then with it.
            EventFromEventSource?.Invoke(this, new EventArgsGeneric<EventSources>(source));
            EventFromEventSourceWithParam?.Invoke(this, new EventArgsGeneric<EventSources, int>(source, id));
        }
    }
}
