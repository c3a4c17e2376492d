using System.Linq;
using Common;
using Match3;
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
        private GameResultType? _result;

        public LevelEndTests()
        {
            _container = Game.Start(_folder).Container;
            _levelManager = _container.Resolve<IMatch3LevelManager>();
            _levelManager.BeforeMetaGameFinished += (sender, e) => _result = e.SomeFirstObject;
        }

        private ISlot Slot(int x, int y) => _container.Resolve<ISlotsManager>().GetSlot(new Vector2Int(x, y));

        private void OpenLevelFromStartButton(int seed)
        {
            Random.InitState(seed);
            _container.Resolve<IPoolManager>().Create<DefaultM3StartButtonController>().HandleClick();
            RunUntilStable();
        }

        private void RunUntilStable()
        {
            var workers = _container.Resolve<IWorkersManager>();
            var field = _container.Resolve<IFieldManager>();
            Program.RunUntil(() => !workers.IsBusy && !field.LastMovedState, 600);
            for (var i = 0; i < 5; i++)
            {
                EngineLoop.Frame();
            }
        }

        private void PlayHints()
        {
            var turnFinder = _container.Resolve<ITurnFinder>();
            var swaps = _container.Resolve<ISwapItemsManager>();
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
            _container.Resolve<ISaveManager>().Activate();
            var wallet = _container.Resolve<IPlayerWallet>();
            var coins = wallet.GetCoinsAmount();
            var won = false;
            _levelManager.AfterMetaGameWon += (sender, e) => won = true;

            OpenLevelFromStartButton(1);
            Assert.Equal(5, _levelManager.CountTurns);
            PlayHints();
            Program.RunUntil(() => _result != null, 600);

            Assert.True(won);
            Assert.Equal(GameResultType.Win, _result);
            var texts = Object.FindObjectOfType<WinWindow>().GetComponentsInChildren<UnityEngine.UI.Text>(true);
            Program.RunUntil(() => texts.First(t => t.name == "_reward").text == "0", 300);
            Assert.Equal((coins + 50).ToString(), texts.First(t => t.name == "_total").text);
            Assert.Equal(coins + 50, wallet.GetCoinsAmount());
            Assert.Equal(coins + 50, Game.Start(_folder).Container.Resolve<IPlayerWallet>().GetCoinsAmount());
        }

        [Fact]
        public void SpendingTheTurnsOffersMoreMovesAndDecliningLosesTheLevel()
        {
            OpenLevelFromStartButton(14);
            PlayHints();

            Assert.Equal(0, _levelManager.CountTurns);
            var window = Object.FindObjectOfType<DontGiveUpWithMultiplierWindow>();
            Assert.NotNull(window);
            window.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_closeButton").onClick.Invoke();
            RunUntilStable();

            Assert.Equal(GameResultType.OutOfMoves, _result);
            Assert.False(_levelManager.LevelStarted);
            Assert.False(window);
            Assert.All(_container.Resolve<ISlotsManager>().GetAllSlots(null), s => Assert.False(s.Item.GameObject.activeInHierarchy));
        }

        [Fact]
        public void BuyingMoreMovesAddsTurnsAndKeepsTheLevel()
        {
            OpenLevelFromStartButton(14);
            PlayHints();
            _container.Resolve<IPlayerWallet>().Add(CurrencyItemsHelper.FromCoins(OutOfMovesHelper.ExtraTurnsPrice));
            var window = Object.FindObjectOfType<DontGiveUpWithMultiplierWindow>();

            window.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_continueButton").onClick.Invoke();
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
            objective.Changed += (sender, e) => amounts.Add(objective.Amount);

            _levelManager.CollectItems(ItemType.item_01, 4);
            _levelManager.CollectItems(ItemType.item_02, 4);
            _levelManager.CollectItems(ItemType.item_01, 4);
            _levelManager.CollectItems(ItemType.item_01, 4);

            Assert.Equal(new[] { 2, 0 }, amounts);
            Assert.True(objective.IsDone);
        }

        [Fact]
        public void ATimedLevelEndsWhenItsTimeRunsOut()
        {
            _container.Resolve<ILevelDownloadingManager>().LoadLevel("gd_level_0005");
            Assert.True(_levelManager.LevelStarted);

            Program.RunUntil(() => _result != null, 300);

            Assert.Equal(GameResultType.OutOfTime, _result);
            Assert.False(_levelManager.LevelStarted);
            Assert.Equal(0, _levelManager.CountTurns);
        }
    }
}
