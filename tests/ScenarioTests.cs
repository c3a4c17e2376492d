using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Builder;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Common;
using Match3;
using Match3Museum.Popup;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public class ScenarioTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own save folder and freshly
        /// started game.
        /// </summary>
        private readonly string _folder = Game.NewSaveFolder();
        private readonly DiContainer _container;
        private readonly IScenariosQueue _queue;
        private readonly IUIManager _uiManager;
        private readonly IPoolManager _poolManager;
        /// <summary>
        /// Ids in the order the scenarios actually ran, so tests can check both whether and when
        /// each one ran.
        /// </summary>
        private readonly List<string> _ran = new List<string>();

        public ScenarioTests()
        {
            _container = Game.Start(_folder).Container;
            _queue = _container.Resolve<IScenariosQueue>();
            _uiManager = _container.Resolve<IUIManager>();
            _poolManager = _container.Resolve<IPoolManager>();
        }

        /// <summary>
        /// A scenario whose only command appends its id to _ran.
        /// </summary>
        private IScenario Record(string id)
        {
            return new CompositeScenario(new ScenarioId(id), new List<IScenarioCommand> { new OneActionScenarioCommand(() => _ran.Add(id)) });
        }

        /// <summary>
        /// Static and given a pool manager, so the same grant can be built against the container of
        /// a later start.
        /// </summary>
        private static IScenario Grant(IPoolManager poolManager)
        {
            return new CompositeScenario(new ScenarioId("grant"),
                new List<IScenarioCommand> { poolManager.Create<AddMoneyScenarioCommand>(CurrencyItemType.Coins, 100, "initial_reward") });
        }

        private IScenario ShowWindow(LogicAtomWindow window, ScenarioHashtag hashtag = ScenarioHashtag.None)
        {
            return _poolManager.Create<ShowWindowScenario>(window, new Dictionary<TypeOfParam, object>(), false, hashtag);
        }

        [Fact]
        public void AScenarioWaitsForItsConditionAndRunsWhenItTurnsTrue()
        {
            // Precondition: the HUD is on top. The popup then covers it, so a HUD-on-top condition
            // starts false.
            Assert.Equal(LogicAtomWindow.HUD, _uiManager.GetTopWindow().TypeWindow);
            var popup = _uiManager.CreateWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW);

            // Added while its condition is false, it must stay queued and not run.
            _queue.AddScenario(new ExtendedScenario(Record("on_hud"), _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD)));
            Assert.Empty(_ran);
            Assert.True(_queue.HasScenario(new ScenarioId("on_hud")));

            // Closing the popup puts the HUD on top again. The scenario must run during Close, as
            // no frames are run before the assert.
            popup.Close();

            Assert.Equal(new[] { "on_hud" }, _ran);
            Assert.False(_queue.HasScenario(new ScenarioId("on_hud")));
        }

        [Fact]
        public void AScenarioOfHigherPriorityRunsFirst()
        {
            // The window scenario takes the queue first, so both recorders wait behind it.
            _queue.AddScenario(new ExtendedScenario(ShowWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW)));
            _queue.AddScenario(new ExtendedScenario(Record("low"), new ScenarioPriority(UIQueuePriority.Level1)));
            // "high" is added after "low" but must still run first, once the window closes.
            _queue.AddScenario(new ExtendedScenario(Record("high"), new ScenarioPriority(UIQueuePriority.Level3)));
            Assert.Empty(_ran);

            _uiManager.CloseWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW);

            Assert.Equal(new[] { "high", "low" }, _ran);
        }

        [Fact]
        public void ARunningScenarioHoldsASaveTransaction()
        {
            var saveManager = _container.Resolve<ISaveManager>();
            var path = Path.Combine(_folder, "save.json");
            File.Delete(path);
            // While the window scenario is running, its transaction holds back the Save call
            // below.
            _queue.AddScenario(new ExtendedScenario(ShowWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW)));
            Assert.NotNull(_uiManager.GetWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW));

            saveManager.Save();
            Assert.False(File.Exists(path));

            _uiManager.CloseWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW);
            // Closing the window ends the scenario, which must release the deferred save at once.
            Assert.True(File.Exists(path));
        }

        [Fact]
        public void AQueuedScenarioConsumingTheHashtagWithHigherPriorityRejectsTheNewcomer()
        {
            // The queued tutorial consumes CanDoObjective and waits for the objective window.
            var tutorial = new TutorialCompositeScenario(new ScenarioId("objective_tutorial"), new List<IScenarioCommand>(),
                ScenarioHashtag.None, new List<ScenarioHashtag> { ScenarioHashtag.CanDoObjective });
            _queue.AddScenario(new ExtendedScenario(tutorial, _poolManager.Create<TopWindowCondition>(LogicAtomWindow.OBJECTIVE_WINDOW)));

            // A newcomer carrying that hashtag is rejected. AddScenario returns null, nothing is
            // queued and the window is never created.
            var id = _queue.AddScenario(new ExtendedScenario(ShowWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW, ScenarioHashtag.CanDoObjective)));

            Assert.Null(id);
            Assert.False(_queue.HasScenario(ShowWindowScenario.GetScenarioId(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW)));
            Assert.Null(_uiManager.GetWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW));
        }

        [Fact]
        public void ABuilderStartedAnewForgetsTheLastCustomScenario()
        {
            // One builder is reused. If New() kept the custom scenario, the second Build would
            // return it instead of a scenario with id "built".
            var builder = _poolManager.Create<ScenariosBuilder>();
            var custom = Record("custom");

            Assert.Same(custom, builder.New().SetScenario(custom).Build().Scenario);
            Assert.Equal(new ScenarioId("built"), builder.New().SetId("built").Build().Scenario.Id);
        }

        [Fact]
        public void MultiplePopupConditionIsFalseWhileAnyChildIsFalse()
        {
            // The outer EmptyConditions are true, so only the middle child decides the result.
            var condition = new MultiplePopupCondition(new List<IScenarioCondition>
            {
                new EmptyCondition(),
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW),
                new EmptyCondition()
            });
            condition.StartListen();
            Assert.False(condition.CanExecute);

            var window = _uiManager.CreateWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW);
            Assert.True(condition.CanExecute);

            window.Close();
            Assert.False(condition.CanExecute);
        }

        [Fact]
        public void AQueuedGrantPaysTheWalletOnceAndNotAgainAfterARestart()
        {
            // Activated so the paid grant is written to the save.
            _container.Resolve<ISaveManager>().Activate();
            _queue.AddScenario(new ExtendedScenario(Grant(_poolManager)));
            Assert.Equal(100, _container.Resolve<IPlayerWallet>().GetCoinsAmount());

            var container = Game.Start(_folder).Container;
            // The same grant, queued again after a restart, is neither queued nor paid: coins stay
            // at 100, not 200.
            container.Resolve<IScenariosQueue>().AddScenario(new ExtendedScenario(Grant(container.Resolve<IPoolManager>())));

            Assert.False(container.Resolve<IScenariosQueue>().HasScenario(new ScenarioId("grant")));
            Assert.Equal(100, container.Resolve<IPlayerWallet>().GetCoinsAmount());
        }

        [Fact]
        public void NoActionsOnLevelHoldsAScenarioWhileTheBoardMovesAfterASwap()
        {
            // Enters the level, so the swap below sets the board moving.
            Game.ClickStart(_container);
            var slots = _container.Resolve<ISlotsManager>();
            var workers = _container.Resolve<IWorkersManager>();
            var boardStillWhenRun = false;
            _container.Resolve<ISwapItemsManager>().ProcessSwap(slots.GetSlot(new UnityEngine.Vector2Int(2, 0)).Index, slots.GetSlot(new UnityEngine.Vector2Int(3, 0)).Index);

            _queue.AddScenario(new ExtendedScenario(new CompositeScenario(new ScenarioId("after_move"), new List<IScenarioCommand>
            {
                new OneActionScenarioCommand(() => boardStillWhenRun = !workers.IsBusy && slots.GetAllSlots(null).All(s => s.Item != null
                    && s.Item.GameObject.transform.localPosition.Approximately(s.Position)))
            }), _poolManager.Create<NoActionsOnLevelCondition>()));
            Assert.True(_queue.HasScenario(new ScenarioId("after_move")));

            // RunUntil advances frames until the queue no longer holds the scenario.
            Program.RunUntil(() => !_queue.HasScenario(new ScenarioId("after_move")), Program.FrameLimit);
            Assert.True(boardStillWhenRun);
        }
    }
}
