/*
 * Drives whole event scenarios in the running game. Each test runs on one save folder, moves the
 * test server's clock into an event's dates, plays match-3 levels by always taking the turn
 * finder's hint, and checks event states, timers, HUD parts, windows and wallet payouts. The
 * constructor and StartDuring both hook BeforeMetaGameFinished so that _result records how the
 * last level ended, and PlayLevel loops until that result appears. StartDuring restarts the game
 * and replaces _container and _levelManager, so anything resolved before a restart belongs to the
 * old game. Dispose puts the shared server's clock back.
 */
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using Common;
using Match3Museum.Popup;
using Match3;
using UnityEngine;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public class EventTests : IClassFixture<ServerFixture>, System.IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance per test, so each test gets its own save folder.
        /// </summary>
        private readonly string _folder = Game.NewSaveFolder();
        private readonly ServerFixture _server;
        private DiContainer _container;
        private IMatch3LevelManager _levelManager;
        /// <summary>
        /// Null while a level runs; set from the first object of BeforeMetaGameFinished's args.
        /// </summary>
        private GameResultType? _result;
        private DontGiveUpWindow _dontGiveUp;
        /// <summary>
        /// Text of the _currencyCount label in the last DontGiveUpWindow seen; stays null if none
        /// appeared.
        /// </summary>
        private string _dontGiveUpText;

        public EventTests(ServerFixture server)
        {
            _server = server;
            _container = Game.Start(_folder).Container;
            _levelManager = _container.Resolve<IMatch3LevelManager>();
            _levelManager.BeforeMetaGameFinished += (sender, e) => _result = e.SomeFirstObject;
        }

        private void PlayLevel(int seed, System.Action start = null)
        {
            // Seeds Unity's Random before the level starts, since the tests expect a fixed outcome
            // per seed, such as seed 1 winning.
            Random.InitState(seed);
            (start ?? (() => Game.ClickHud("_startMatch3Button")))();
            var workers = _container.Resolve<IWorkersManager>();
            var field = _container.Resolve<IFieldManager>();
            // Each pass waits up to 600 frames for the workers to go idle and the field to stop
            // moving, then acts once and advances one frame.
            while (_result == null)
            {
                Program.RunUntil(() => !workers.IsBusy && !field.LastMovedState, 600);
                var window = Object.FindObjectOfType<DontGiveUpWindow>();
                // When the don't-give-up window shows, its currency text is kept and the window is
                // closed with its close button.
                if (window != null)
                {
                    _dontGiveUp = window;
                    _dontGiveUpText = window.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true).FirstOrDefault(t => t.name == "_currencyCount")?.text;
                    window.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_closeButton").onClick.Invoke();
                }
                else if (_levelManager.LevelStarted && _levelManager.CountTurns > 0 && !_container.Resolve<IMatch3ObjectivesManager>().IsAllObjectivesDone)
                {
                    // DataHelp is the turn finder's suggested swap, given as from and to cells.
                    var hint = _container.Resolve<ITurnFinder>().FindMoves().DataHelp;
                    _container.Resolve<ISwapItemsManager>().ProcessSwap(hint.from.Index, hint.to.Index);
                }
                EngineLoop.Frame();
            }
        }

        /// <summary>
        /// Seed 1 is expected to win and pay 10 hearts. Seed 14 is expected to run out of moves,
        /// pay none and show the Valentine 2019 don't-give-up window with 10 in its currency count.
        /// </summary>
        [Theory]
        [InlineData(1, GameResultType.Win, 10)]
        [InlineData(14, GameResultType.OutOfMoves, 0)]
        public void AValentine2019LevelPaysItsHeartsOnlyWhenWonAndItsDontGiveUpWindowShowsThem(int seed, GameResultType result, int hearts)
        {
            // The Valentine 2019 mechanics are created from their config under the
            // m3_reward_valentine2019 id and enabled before the level is played.
            var mechanics = _container.Resolve<IPoolManager>().Create<BaseActivatedM3Mechanics>("Match3/configs/Valentine2019MechanicsConfig", "m3_reward_valentine2019");
            mechanics.Enable();
            var wallet = _container.Resolve<IPlayerWallet>();

            PlayLevel(seed);

            Assert.Equal(result, _result);
            // Payouts may land after the result, so the wallet is polled for up to 600 frames.
            Program.RunUntil(() => wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019) == hearts, 600);
            Assert.Equal(hearts, wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019));
            // On a win no DontGiveUpWindow appears, so the text stays null.
            Assert.Equal(result == GameResultType.Win ? null : "10", _dontGiveUpText);
            Assert.True(result == GameResultType.Win || _dontGiveUp is DontGiveUpWindowValentine2019);
        }
            /// <summary>
            /// Tag id of the restoration, and also the prefix of its keys in the save.
            /// </summary>
            private const string RestorationId = "museum_lobby_thinker_restoration";
        private static readonly CelebrationTypeInfo Thinker = new CelebrationTypeInfo(CelebrationType.Restoration, "museum_lobby_thinker");

        /// <summary>
        /// Looks up the restoration tagged RestorationId in the aggregator and returns its counter.
        /// </summary>
        private static IRestorationCounter AddRestoration(DiContainer container)
        {
            return container.Resolve<global::Common.RestorableInteractives.IRestorationsAggregator>().GetRestorationByTag(new Tag(RestorationId)).Counter;
        }

        /// <summary>
        /// The saves use two layouts: the restoration's own stored-params and progress keys, or
        /// flow-block variables with the poseidon progress key. Both must give target 3 and
        /// progress 2.
        /// </summary>
        [Theory]
        [InlineData("{\"" + RestorationId + "_stored_params\": {\"levels_count\": 5}, \"" + RestorationId + "_current_progress\": 2}")]
        [InlineData("{\"flow_blocks\": {\"variables\": [{\"n\": \"poseidon_2018_levels_completed\", \"v\": \"2\"}]}, \"poseidon_restoration_current_progress\": 2}")]
        public void AnOldSavesRestorationComesBackWithItsProgressAndTheEventsListsTargetForAnEventNotStarted(string save)
        {
            // The save is written into the folder before Game.Load, and the counter is taken
            // before boot completes; its target is then polled for up to 300 frames.
            var folder = Game.NewSaveFolder(true);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "save.json"), save);
            var context = Game.Load(folder);
            var counter = AddRestoration(context.Container);
            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));
            Program.RunUntil(() => counter.Target == 3, 300);

            Assert.Equal(3, counter.Target);
            Assert.Equal(2, counter.CurrentProgress);
        }

        [Fact]
        public void ARunningEventKeepsItsStateAndTimerWhenTheMigrationRunsAgainForAnotherEventsOldSave()
        {
            StartDuring("halloween", 1919116800);
            // Halloween was migrated before: its old flag stays and its old params are empty.
            var path = System.IO.Path.Combine(_folder, "save.json");
            // The save is decoded with MiniJSON as a dictionary, edited and written back before
            // the next restart.
            var save = (System.Collections.Generic.Dictionary<string, object>)MiniJSON.jsonDecode(System.IO.File.ReadAllText(path));
            save["halloween_2018_already_started"] = true;
            save["halloween_2018_stored_params"] = new System.Collections.Generic.Dictionary<string, object>();
            save[RestorationId + "_stored_params"] = new System.Collections.Generic.Dictionary<string, object> { { "levels_count", 5 } };
            System.IO.File.WriteAllText(path, MiniJSON.jsonEncode(save));

            // This restart reads the edited save, and the running Halloween event must stay in Run
            // with time left.
            var halloween = StartDuring("halloween", 1919116800);

            Assert.Equal(CelebrationStates.Run, halloween.CurrentState);
            Assert.True(_container.Resolve<IImprovedCelebrationsManager>().GetCelebrationTimer(halloween).TimeLeft > 0);
        }

        [Fact]
        public void TheRestorationsEndWindowTellsWhetherTheObjectWasRestored()
        {
            var counter = AddRestoration(_container);
            // A target of 1 is reached by one Increase, so the finished window should show its
            // success part.
            counter.SetTarget(1);
            counter.Increase();
            _container.Resolve<global::Common.RestorableInteractives.IRestorationsAggregator>().ActivateInteractiveRestoration(new Tag(RestorationId));
            var uiManager = _container.Resolve<IUIManager>();

            // The window is told which celebration type (Thinker) and which celebration id it
            // reports on.
            uiManager.CreateWindow(LogicAtomWindow.RESTORATION_FINISHED_WINDOW, new System.Collections.Generic.Dictionary<TypeOfParam, object>
                { { TypeOfParam.Action, Thinker }, { TypeOfParam.Celebration, RestorationId } });

            var view = Object.FindObjectOfType<PoseidonRestorationCelebrationFinishedWindow>();
            Assert.Equal("museum_lobby_thinker", view.CelebrationSubType);
            Assert.True(view.transform.Find("_successPart").gameObject.activeSelf);
            view.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_closeButton").onClick.Invoke();
            // Clicking close must remove the window from the UI manager at once.
            Assert.Null(uiManager.GetWindow(LogicAtomWindow.RESTORATION_FINISHED_WINDOW));
        }

        [Fact]
        public void AJurassicBonusLevelIsOfferedOncePaysItsEggsAndTheMainChainGoesOn()
        {
            // While Jurassic Hall runs, the level chain is BonusDino.
            Assert.Equal(CelebrationStates.Run, StartDuring("jurassic_hall", 1901232000).CurrentState);
            Assert.Equal(LevelChainType.BonusDino, _container.Resolve<ILevelInfoHolder>().LevelChainType);
            HudEventButton(EventSources.HUD_OPEN_JURASSIC).Button.onClick.Invoke();
            Assert.NotNull(_container.Resolve<IUIManager>().GetWindow(LogicAtomWindow.JURASSIC_HALL_EVENT_WINDOW));

            // The level is started from the Jurassic start button instead of the default HUD
            // start.
            PlayLevel(1, () => Game.ClickHud("_startM3ButtonsRoot/JurassicHallStartButton"));

            Assert.Equal(GameResultType.Win, _result);
            var wallet = _container.Resolve<IPlayerWallet>();
            Program.RunUntil(() => wallet.GetAmountByCurrency(CurrencyItemType.DinoEggs) == 30, 600);
            Assert.Equal(30, wallet.GetAmountByCurrency(CurrencyItemType.DinoEggs));
            // After the bonus win pays 30 eggs, the chain is back to Main.
            Assert.Equal(LevelChainType.Main, _container.Resolve<ILevelInfoHolder>().LevelChainType);
        }
            [Fact]
        public void TheAddBatsWindowOpensFromItsTableAndItsGetButtonClosesItAfterItsAnimation()
        {
            var uiManager = _container.Resolve<IUIManager>();
            // Cast to the controller so GetStarsClicked can be subscribed; the click itself is
            // made on the separate AddEventCurrencyWindow view.
            var window = (AddEventCurrencyWindowController)uiManager.CreateWindow(LogicAtomWindow.ADD_BATS_WINDOW);
            var clicked = false;
            window.GetStarsClicked += (sender, e) => clicked = true;

            Object.FindObjectOfType<AddEventCurrencyWindow>().GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_getStarsButton").onClick.Invoke();
            // The event is awaited over up to 120 frames rather than checked right after the
            // click.
            Program.RunUntil(() => clicked, 120);

            Assert.True(clicked);
            Assert.Null(uiManager.GetWindow(LogicAtomWindow.ADD_BATS_WINDOW));
        }
            [Fact]
        public void TheRestorationWindowShowsItsProgressAndItsPlayButtonStartsALevel()
        {
            var counter = AddRestoration(_container);
            counter.SetTarget(4);
            // One step toward a target of 4 gives the progress image a fill of 1/4 = 0.25.
            counter.Increase();
            // The timer tag and a registered timer for the restoration are set up before
            // activation and before the window opens.
            _container.Resolve<Assets.scripts.Common.States.ICelebrationTagManager>().AddTag(Thinker, TagNames.Timer, new Tag(RestorationId));
            _container.Resolve<IComplexTimersStorage>().RegisterTimer(new Tag(RestorationId));
            _container.Resolve<global::Common.RestorableInteractives.IRestorationsAggregator>().ActivateInteractiveRestoration(new Tag(RestorationId));
            var uiManager = _container.Resolve<IUIManager>();

            uiManager.CreateWindow(LogicAtomWindow.POSEIDON_RESTORATION_WINDOW);
            var view = Object.FindObjectOfType<RestorationCelebrationWindow>();
            Assert.Equal(0.25f, view.transform.Find("_progressImage").GetComponent<UnityEngine.UI.Image>().fillAmount);
            view.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_playButton").onClick.Invoke();
            // Play closes the window and starts a level, which is awaited for up to 300 frames.
            Program.RunUntil(() => _levelManager.LevelStarted, 300);

            Assert.Null(uiManager.GetWindow(LogicAtomWindow.POSEIDON_RESTORATION_WINDOW));
            Assert.True(_levelManager.LevelStarted);
        }
        
        /// <summary>
        /// Starts the game again on the same save with the server's clock the given hours into
        /// the dates of the event that starts at the given time, and returns that event.
        /// </summary>
        private IImprovedCelebration StartDuring(string eventId, long start, double hours = 2)
        {
            // The offset is the target time minus now, so the server's clock reads start plus
            // hours. For start 1919116800 and the default 2 hours it reads 1919124000.
            _server.Server.ClockOffset = System.DateTimeOffset.FromUnixTimeSeconds(start).AddHours(hours) - System.DateTimeOffset.UtcNow;
            // A new game replaces the container and level manager, so the handler is hooked again
            // and _result is cleared.
            _container = Game.Start(_folder).Container;
            _levelManager = _container.Resolve<IMatch3LevelManager>();
            _levelManager.BeforeMetaGameFinished += (sender, e) => _result = e.SomeFirstObject;
            _result = null;
            // First throws if no celebration has that event id.
            return _container.Resolve<IImprovedCelebrationsManager>().Celebrations.First(c => c.EventId == eventId);
        }

        private static EventUI HudEventButton(EventSources source)
        {
            // Waits up to 60 frames for the button and returns null if it never appears; tests use
            // that null to check a button is gone.
            Program.RunUntil(() => Object.FindObjectsOfType<EventUI>().Any(b => b.EventSources == source), 60);
            return Object.FindObjectsOfType<EventUI>().FirstOrDefault(b => b.EventSources == source);
        }

        private static Transform Hud(string path) => Object.FindObjectOfType<HudView>().transform.Find(path);

        public void Dispose()
        {
            // The server comes from the class fixture shared by this class's tests, so its clock
            // is reset after each test.
            _server.Server.ClockOffset = System.TimeSpan.Zero;
        }

        [Fact]
        public void Valentine2019RunsInItsDatesWithItsHudPartsPaysItsHeartsOnAWinAndEndsAfterThemPayingNoMore()
        {
            var valentine = StartDuring("valentine2019", 1928448000);
            var timer = _container.Resolve<IImprovedCelebrationsManager>().GetCelebrationTimer(valentine);
            Assert.Equal(CelebrationStates.Run, valentine.CurrentState);
            // 604800 s is seven days, and the timer is expected just under that.
            Assert.InRange(timer.TimeLeft, 604000, 604800);
            var button = HudEventButton(EventSources.HUD_OPEN_VALENTINE2019);
            // The HUD text is days then hh:mm:ss, with 6 or 7 days left.
            Assert.Matches(@"^[67]d \d\d:\d\d:\d\d$", button.transform.Find("_timeLeftText").GetComponent<TMPro.TextMeshProUGUI>().text);
            Assert.NotNull(Hud("_celebrationCurrenciesRoot/Valentine2019Currency"));
            button.Button.onClick.Invoke();
            Assert.NotNull(_container.Resolve<IUIManager>().GetWindow(LogicAtomWindow.VALENTINE_2019_WINDOW));
            Game.Click(Object.FindObjectOfType<Valentine2019Window>(), "_continueButton");

            PlayLevel(1);

            var wallet = _container.Resolve<IPlayerWallet>();
            // The HUD's _casualText shows the heart count, 10 after the win.
            Program.RunUntil(() => Hud("_casualText").GetComponent<TMPro.TextMeshProUGUI>().text == "10", 600);
            Assert.Equal(10, wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019));
            Assert.Equal("10", Hud("_casualText").GetComponent<TMPro.TextMeshProUGUI>().text);
            // A restart one day in keeps the event running; a restart 24 * 8 = 192 hours in is
            // past its end and shows the end window.
            Assert.Equal(CelebrationStates.Run, StartDuring("valentine2019", 1928448000, 24).CurrentState);
            valentine = StartDuring("valentine2019", 1928448000, 24 * 8);
            Game.Click(Object.FindObjectOfType<Valentine2019EndWindow>(), "_closeButton");
            Program.RunUntil(() => valentine.CurrentState == CelebrationStates.Inactive, 300);
            Assert.Equal(CelebrationStates.Inactive, valentine.CurrentState);
            Assert.Null(HudEventButton(EventSources.HUD_OPEN_VALENTINE2019));
            Assert.Null(Hud("_celebrationCurrenciesRoot/Valentine2019Currency"));
            // The wallet is resolved again because the restart replaced the container.
            wallet = _container.Resolve<IPlayerWallet>();
            var hearts = wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019);
            PlayLevel(1);
            Assert.Equal(GameResultType.Win, _result);
            // After the event ends, a won level must pay no more hearts.
            Assert.Equal(hearts, wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019));
        }

        [Fact]
        public void HalloweenRunsInItsDatesAndPaysTheBatsOfAWonLevelWhileAnEventWhoseDatesAreOverNeverStarts()
        {
            var halloween = StartDuring("halloween", 1919116800);
            var manager = _container.Resolve<IImprovedCelebrationsManager>();
            var jurassic = manager.Celebrations.First(c => c.EventId == "jurassic_hall");
            Assert.Equal(CelebrationStates.Run, halloween.CurrentState);
            Assert.Equal(CelebrationStates.Inactive, jurassic.CurrentState);
            // Jurassic Hall's dates are over at this time, so it stays inactive and its timer
            // reports it was never started before.
            Assert.False(manager.GetCelebrationTimer(jurassic).WasAlreadyStartedBefore);
            Hud("_celebrationCurrenciesRoot/HalloweenCurrency").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.NotNull(_container.Resolve<IUIManager>().GetWindow(LogicAtomWindow.ADD_BATS_WINDOW));
            Game.Click(Object.FindObjectOfType<AddEventCurrencyWindow>(), "_closeButton");
            IMatch3Objective bats = null;
            // The bats objective is captured in MetaGameStarted, when the level's objectives are
            // available.
            _levelManager.MetaGameStarted += (sender, e) => bats = _container.Resolve<IMatch3ObjectivesManager>().GetObjectives().First(o => o.ItemType == ItemType.m3_bat);

            PlayLevel(1);

            Assert.Equal(GameResultType.Win, _result);
            var wallet = _container.Resolve<IPlayerWallet>();
            Program.RunUntil(() => wallet.GetAmountByCurrency(CurrencyItemType.Bats) > 0, 600);
            // Collected bats must number between 1 and 250, and all of them must be paid to the
            // wallet.
            Assert.InRange(bats.AmountCollected, 1, 250);
            Assert.Equal(bats.AmountCollected, wallet.GetAmountByCurrency(CurrencyItemType.Bats));
        }

        [Fact]
        public void AMatchOfAwardedItemsDuringHalloweenCountsABatForEach()
        {
            StartDuring("halloween", 1919116800);
            Random.InitState(1);
            Game.ClickStart(_container);
            var bats = _container.Resolve<IMatch3ObjectivesManager>().GetObjectives().First(o => o.ItemType == ItemType.m3_bat);
            var hint = _container.Resolve<ITurnFinder>().FindMoves().DataHelp;
            // The matched item is read from the hint's from cell before the swap moves it.
            var matched = hint.from.Layer2Item;

            _container.Resolve<ISwapItemsManager>().ProcessSwap(hint.from.Index, hint.to.Index);
            Program.RunUntil(() => bats.AmountCollected > 0, 300);

            Assert.Contains(matched.ToString(), new[] { "item_01", "item_02", "item_03", "item_04" });
            // A three-item match of one of the four awarded items counts 3 bats, one per item.
            Assert.Equal(3, bats.AmountCollected);
        }

        [Fact]
        public void ARestorationRunsInItsDatesAndAWonLevelAdvancesIt()
        {
            Assert.Equal(CelebrationStates.Run, StartDuring(RestorationId, 1898553600).CurrentState);
            var counter = AddRestoration(_container);
            Assert.NotNull(HudEventButton(EventSources.HUD_OPEN_RESTORATION));

            PlayLevel(1, () => Game.Click(Object.FindObjectOfType<RestorationCelebrationWindow>(), "_playButton"));

            Assert.Equal(GameResultType.Win, _result);
            // A won restoration level brings progress to 1 against a target of 3.
            Program.RunUntil(() => counter.CurrentProgress == 1, 600);
            Assert.Equal(1, counter.CurrentProgress);
            Assert.Equal(3, counter.Target);
        }

        [Fact]
        public void ValentineRunsInItsDatesWithItsButtonAndCurrencyOnTheHud()
        {
            Assert.Equal(CelebrationStates.Run, StartDuring("valentine_day", 1896912000).CurrentState);
            Assert.NotNull(Hud("_celebrationCurrenciesRoot/ValentineCurrency"));
            HudEventButton(EventSources.HUD_OPEN_VALENTINE).Button.onClick.Invoke();
            Assert.NotNull(_container.Resolve<IUIManager>().GetWindow(LogicAtomWindow.VALENTINE_WINDOW));
            // The Valentine window's currency button opens the add-hearts window.
            Game.Click(Object.FindObjectOfType<BaseCelebrationWindow>(), "_currencyButton");
            Assert.NotNull(_container.Resolve<IUIManager>().GetWindow(LogicAtomWindow.ADD_HEARTS_WINDOW));
        }

        [Fact]
        public void ValentineRestartedAfterItsDatesEndsThroughItsEndWindowsCloseButton()
        {
            // The first start inside the dates runs the event on this save. The second, eight days
            // later, finds it past its end and shows an InfoWindow whose close button ends it.
            StartDuring("valentine_day", 1896912000);
            var valentine = StartDuring("valentine_day", 1896912000, 24 * 8);
            Game.Click(Object.FindObjectOfType<InfoWindow>(), "_closeButton");
            Program.RunUntil(() => valentine.CurrentState == CelebrationStates.Inactive, 300);
            Assert.Equal(CelebrationStates.Inactive, valentine.CurrentState);
        }
    }
}
