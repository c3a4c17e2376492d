/*
 * Plays match-3 levels from the HUD to their end and checks each way a level can finish. The
 * constructor boots one game per test and records the result that the level manager reports before
 * the meta game finishes, so _result stays null until a level ends. A level is opened with a fixed
 * seed, hinted moves are played and the board is let come to rest after each one. Then the test
 * checks rewards, turns, windows and saved data. Tests that change global state, such as video
 * availability, put it back in a finally block.
 */
using System.Linq;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Common;
using Match3;
using Match3Museum.Popup;
using UnityEngine;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public class LevelEndTests : IClassFixture<ServerFixture>
    {
        private readonly string _folder = Game.NewSaveFolder();
        private readonly DiContainer _container;
        private readonly IMatch3LevelManager _levelManager;
        /// <summary>
        /// Null until the level reports how it ended: a win, out of moves or out of time.
        /// </summary>
        private GameResultType? _result;

        public LevelEndTests()
        {
            _container = Game.Start(_folder).Container;
            _levelManager = _container.Resolve<IMatch3LevelManager>();
            _levelManager.BeforeMetaGameFinished += (sender, e) => _result = e.SomeFirstObject;
        }

        /// <summary>
        /// The slot at column x, row y of the current board.
        /// </summary>
        private ISlot Slot(int x, int y) => _container.Resolve<ISlotsManager>().GetSlot(new Vector2Int(x, y));

        private void OpenLevelFromStartButton(int seed)
        {
            // The seed is set before the click, so the level's board is the same on every run for
            // that seed.
            Random.InitState(seed);
            Game.ClickHud("_startMatch3Button");
            RunUntilStable();
        }

        private void RunUntilStable()
        {
            var workers = _container.Resolve<IWorkersManager>();
            var field = _container.Resolve<IFieldManager>();
            Program.RunUntil(() => !workers.IsBusy && !field.LastMovedState, Program.FrameLimit);
            // Five more frames after the board is still let the UI catch up with the last move.
            for (var i = 0; i < 5; i++)
            {
                EngineLoop.Frame();
            }
        }

        private void PlayHints()
        {
            var turnFinder = _container.Resolve<ITurnFinder>();
            var swaps = _container.Resolve<ISwapItemsManager>();
            // Stops when the level ends, when the turns run out or when all objectives are done. A
            // lost level therefore stops at 0 turns with the out-of-moves window open.
            while (_levelManager.LevelStarted && _levelManager.CountTurns > 0 && !_container.Resolve<IMatch3ObjectivesManager>().IsAllObjectivesDone)
            {
                var hint = turnFinder.FindMoves().DataHelp;
                swaps.ProcessSwap(hint.from.Index, hint.to.Index);
                RunUntilStable();
            }
        }

        [Fact]
        public void CollectingTheObjectiveWinsTheLevelAndItsCoinsAreSaved()
        {
            // Turning on saving makes the win reach the save folder, which the restart on the last
            // line reads back.
            _container.Resolve<ISaveManager>().Activate();
            var wallet = _container.Resolve<IPlayerWallet>();
            var coins = wallet.GetCoinsAmount();
            var stars = wallet.GetAmountByCurrency(CurrencyItemType.Stars);
            var won = false;
            _levelManager.AfterMetaGameWon += (sender, e) => won = true;

            OpenLevelFromStartButton(1);
            // Level 1 with seed 1 starts with 5 turns.
            Assert.Equal(5, _levelManager.CountTurns);
            PlayHints();
            Program.RunUntil(() => _result != null, Program.FrameLimit);

            Assert.True(won);
            Assert.Equal(GameResultType.Win, _result);
            var window = Object.FindObjectOfType<WinWindow>();
            var rewards = window.AdditionalRewardListWinWindowAnimationView.transform;
            // The window counts the coins up while the reward's object is shown. The total is read
            // only once that object hides.
            Program.RunUntil(() => window.transform.Find("_continueButton").gameObject.activeSelf && !rewards.Find("_additionalRewardComponent/_objectToShow").gameObject.activeSelf, Program.FrameLimit);
            Assert.Equal((coins + 50).ToString(), rewards.Find("_additionalRewardInfoParentComponent/_text").GetComponent<UnityEngine.UI.Text>().text);
            // The main reward's label shows the star count before the win's star. The wallet,
            // checked below, already holds stars + 1.
            Assert.Equal(stars.ToString(), window.MainRewardWinWindowAnimationView.transform.Find("_label").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(coins + 50, wallet.GetCoinsAmount());
            Assert.Equal(stars + 1, wallet.GetAmountByCurrency(CurrencyItemType.Stars));
            Assert.Equal(0, _container.Resolve<IObjectivesManager>().GetCurrentObjective("objective_turn_on_the_lights").CurrentStageIndex);
            // A restart from the same folder still has the 50 coins.
            Assert.Equal(coins + 50, Game.Start(_folder).Container.Resolve<IPlayerWallet>().GetCoinsAmount());
        }

        [Fact]
        public void AVideoWatchedFromTheWinWindowDoublesTheLevelsCoins()
        {
            // Rewarded video is turned on for this test only and turned off in the finally block,
            // since the setting is global.
            IronSource.Agent.SetRewardedVideoAvailable(true);
            try
            {
                var wallet = _container.Resolve<IPlayerWallet>();
                var coins = wallet.GetCoinsAmount();
                OpenLevelFromStartButton(1);
                PlayHints();
                Program.RunUntil(() => _result != null, Program.FrameLimit);
                var window = Object.FindObjectOfType<WinWindow>();

                window.transform.Find("_doubleRewardButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                // Completing the video doubles the level's 50 coins to 100, so the wallet gains
                // 100 in all.
                IronSource.Agent.CompleteRewardedVideo();
                Program.RunUntil(() => window.transform.Find("_continueButton").gameObject.activeSelf, Program.FrameLimit);

                Assert.Equal(coins + 100, wallet.GetCoinsAmount());
                Assert.Equal("100", window.AdditionalRewardListWinWindowAnimationView.transform.Find("_additionalRewardComponent/_text").GetComponent<UnityEngine.UI.Text>().text);
                Game.Click(window, "_continueButton");
                var total = window.AdditionalRewardListWinWindowAnimationView.transform.Find("_additionalRewardInfoParentComponent/_text").GetComponent<UnityEngine.UI.Text>();
                Program.RunUntil(() => total.text == (coins + 100).ToString(), Program.FrameLimit);

                Assert.Equal((coins + 100).ToString(), total.text);
                Game.Click(window, "_continueButton");
                Assert.Equal(LogicAtomWindow.HUD, _container.Resolve<IUIManager>().GetTopWindow().TypeWindow);
            }
            finally
            {
                IronSource.Agent.SetRewardedVideoAvailable(false);
            }
        }

        [Fact]
        public void SpendingTheTurnsOffersMoreMovesAndDecliningLosesTheLevel()
        {
            var exited = false;
            _levelManager.ExitFromMatch3 += (sender, e) => exited = true;
            var ui = _container.Resolve<IUIManager>();
            // This condition holds while the match-3 window is on top. It is true during the level
            // and false once the level has been left.
            var onLevel = _container.Resolve<IPoolManager>().Create<TopWindowCondition>(LogicAtomWindow.MATCH3_WINDOW);
            onLevel.StartListen();
            // Seed 14 gives a board whose turns run out before the objective is done.
            OpenLevelFromStartButton(14);
            Assert.True(onLevel.CanExecute);
            PlayHints();

            Assert.Equal(0, _levelManager.CountTurns);
            var window = Object.FindObjectOfType<DontGiveUpWithMultiplierWindow>();
            Assert.NotNull(window);
            window.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_closeButton").onClick.Invoke();
            RunUntilStable();

            Assert.Equal(GameResultType.OutOfMoves, _result);
            Assert.False(_levelManager.LevelStarted);
            Assert.True(exited);
            Assert.False(onLevel.CanExecute);
            Assert.Equal(LogicAtomWindow.HUD, ui.GetTopWindow().TypeWindow);
            // A destroyed Unity object compares as false, so this checks that the window is gone.
            Assert.False(window);
            // Each slot's item is hidden after the level ends.
            Assert.All(_container.Resolve<ISlotsManager>().GetAllSlots(null), s => Assert.False(s.Item.GameObject.activeInHierarchy));
        }

        [Fact]
        public void BuyingMoreMovesAddsTurnsAndKeepsTheLevel()
        {
            OpenLevelFromStartButton(14);
            PlayHints();
            // Exactly the price is given. A fresh save starts with no coins, so the wallet ends at
            // 0 only if continuing charges that price once.
            _container.Resolve<IPlayerWallet>().Add(CurrencyItemsHelper.FromCoins(OutOfMovesHelper.ExtraTurnsPrice));
            var window = Object.FindObjectOfType<DontGiveUpWithMultiplierWindow>();

            window.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_continueButton").onClick.Invoke();
            // One frame lets the purchase take effect: the turns become ExtraTurns, the level
            // keeps running and no result is set.
            EngineLoop.Frame();

            Assert.Equal(OutOfMovesHelper.ExtraTurns, _levelManager.CountTurns);
            Assert.Equal(0, _container.Resolve<IPlayerWallet>().GetCoinsAmount());
            Assert.True(_levelManager.LevelStarted);
            Assert.Null(_result);
        }

        [Fact]
        public void ASwapThatIsSwappedBackSpendsNoTurn()
        {
            OpenLevelFromStartButton(1);

            // This swap makes no match on seed 1's board, so it is swapped back and the count
            // stays at 5.
            _container.Resolve<ISwapItemsManager>().ProcessSwap(Slot(0, 4).Index, Slot(1, 4).Index);
            RunUntilStable();

            Assert.Equal(5, _levelManager.CountTurns);
        }

        [Fact]
        public void AnObjectivesCountNeverGoesPastItsTarget()
        {
            OpenLevelFromStartButton(1);
            var objective = _container.Resolve<IMatch3ObjectivesManager>().GetObjectives()[0];
            var amounts = new System.Collections.Generic.List<int>();
            // Records Amount each time the objective reports a change.
            objective.Changed += (sender, e) => amounts.Add(objective.Amount);

            _levelManager.CollectItems(ItemType.item_01, 4);
            _levelManager.CollectItems(ItemType.item_02, 4);
            _levelManager.CollectItems(ItemType.item_01, 4);
            _levelManager.CollectItems(ItemType.item_01, 4);

            // Four item_01 leave 2, and the next four stop at 0 rather than going to -2. The
            // item_02 collect and the collect made after completion raise no change.
            Assert.Equal(new[] { 2, 0 }, amounts);
            Assert.True(objective.IsDone);
        }

        [Fact]
        public void AnAccumulateObjectiveCountsWhatTheDestroyedItemsGiveAndHoldsNoWinBack()
        {
            IMatch3Objective bats = null;
            var dropped = 0;
            _container.Resolve<IMatch3ObjectivesManager>().BeforeObjectivesLoaded += (sender, e) =>
                e.SomeObject.Add(bats = _container.Resolve<IPoolManager>().Create<AccumulateItemsObjective>(ItemType.m3_bat, CurrencyItemType.Bats));
            // Every destroyed-item pass adds one bat to the drops map and counts it. This makes
            // the bats the objective should see equal to dropped.
            _container.Resolve<IObjectivesHandler>().DestroyedItemProcessing += (sender, e) =>
            {
                var bat = new ItemDescription(ItemType.m3_bat, ItemType.m3_bat);
                e.Object3.TryGetValue(bat, out var n);
                e.Object3[bat] = n + 1;
                dropped++;
            };

            OpenLevelFromStartButton(1);
            PlayHints();
            Program.RunUntil(() => _result != null, Program.FrameLimit);

            Assert.Equal(GameResultType.Win, _result);
            // The objective counts every bat dropped, including those from moves near the win, so
            // none are held back.
            Assert.True(dropped >= 6);
            Assert.Equal(dropped, bats.AmountCollected);
        }

        [Fact]
        public void ATimedLevelEndsWhenItsTimeRunsOut()
        {
            // Level "gd_level_0005" is timed. It is loaded directly, with no moves played, so it
            // can only end by running out of time.
            _container.Resolve<ILevelDownloadingManager>().LoadLevel("gd_level_0005");
            Assert.True(_levelManager.LevelStarted);

            Program.RunUntil(() => _result != null, Program.FrameLimit);

            Assert.Equal(GameResultType.OutOfTime, _result);
            Assert.False(_levelManager.LevelStarted);
            Assert.Equal(0, _levelManager.CountTurns);
        }
    }
}
