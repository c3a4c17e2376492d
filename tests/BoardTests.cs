/*
 * Holds the main part of the BoardTests partial class. xUnit builds a new instance per test, so
 * each test gets a fresh game with its own save folder and resolves managers from that game's
 * container. Tests reach the board through the start button, simulated pointer input or the
 * managers directly, and wait with RunUntilStable. They cover the first level's layout, swipes,
 * replayed and refused swaps, shuffling, hints, run rating and index mapping.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3;
using UnityEngine;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public partial class BoardTests : IClassFixture<ServerFixture>
    {
        private readonly DiContainer _container;
        private readonly ISlotsManager _slotsManager;

        /// <summary>
        /// The constructor does not take the ServerFixture; xUnit still creates it for the class.
        /// </summary>
        public BoardTests()
        {
            _container = Game.Start(Game.NewSaveFolder()).Container;
            _slotsManager = _container.Resolve<ISlotsManager>();
        }

        /// <summary>
        /// x is the column and y the row; on the 5 by 5 first level (0,0) is index 0 and (4,4) is
        /// index 24.
        /// </summary>
        private ISlot Slot(int x, int y) => _slotsManager.GetSlot(new Vector2Int(x, y));

        private void OpenLevelFromStartButton()
        {
            Game.ClickStart(_container);
            Assert.True(_container.Resolve<IMatch3LevelManager>().LevelStarted);
        }

        /// <summary>
        /// Stable means no worker is busy, no run is found, and every slot holds an item at its
        /// slot position; up to 300 frames are run for this. One more frame follows so that the
        /// last frame's changes, such as destroyed objects, take effect before assertions.
        /// </summary>
        private void RunUntilStable()
        {
            var workers = _container.Resolve<IWorkersManager>();
            var search = _container.Resolve<IMatch3SearchHelper>();
            Program.RunUntil(() => !workers.IsBusy && search.FindAll().Count == 0
                && _slotsManager.GetAllSlots(null).All(s => s.Item != null && s.Item.GameObject.transform.localPosition.Approximately(s.Position)), 300);
            EngineLoop.Frame();
        }

        [Fact]
        public void TheStartButtonOpensTheFirstShippedLevel()
        {
            OpenLevelFromStartButton();

            Assert.Equal(25, _slotsManager.GetAllSlots(null).Count);
            Assert.Equal(ItemType.item_01, Slot(0, 0).Layer2Item);
            Assert.Equal(ItemType.item_03, Slot(4, 0).Layer2Item);
            Assert.Equal(ItemType.item_01, Slot(4, 4).Layer2Item);
            Assert.All(_slotsManager.GetAllSlots(null), s => Assert.True(s.Item.GameObject.activeInHierarchy));
        }

        [Fact]
        public void ASwipeThatMakesARunRemovesItAndTheColumnsFall()
        {
            OpenLevelFromStartButton();
            RunUntilStable();
            var turns = 0;
            _container.Resolve<ISwapItemsManager>().CountTurnsChanged += (sender, e) => turns++;
            var fallingItem = Slot(0, 1).Item;
            // Swiping (2,0) right moves the item from (3,0) to (2,0), completing a run with (0,0)
            // and (1,0). Those three items are removed and the item at (0,1) falls to (0,0).
            var removed = new[] { Slot(0, 0).Item, Slot(1, 0).Item, Slot(3, 0).Item };

            var camera = Camera.main;
            var start = camera.WorldToScreenPoint(Slot(2, 0).Position);
            Input.MovePointer(start, true);
            EngineLoop.Frame();
            // Releasing 100 pixels to the right of the press makes the swipe.
            Input.MovePointer(start + new Vector3(100f, 0f, 0f), false);
            EngineLoop.Frame();
            RunUntilStable();

            Assert.Equal(1, turns);
            Assert.Same(fallingItem, Slot(0, 0).Item);
            Assert.All(removed, item => Assert.False(item.GameObject));
            Assert.All(_slotsManager.GetAllSlots(null), s => Assert.NotNull(s.Item));
        }

        [Fact]
        public void ARecordedSwapReplaysThroughTheSwapPath()
        {
            OpenLevelFromStartButton();
            RunUntilStable();
            var turns = 0;
            var swapItemsManager = _container.Resolve<ISwapItemsManager>();
            swapItemsManager.CountTurnsChanged += (sender, e) => turns++;
            var removed = new[] { Slot(0, 0).Item, Slot(1, 0).Item, Slot(3, 0).Item };
            var replay = new Match3ActionSawp();

            // Round-trips the swap through Serialize and DeSerialize into a fresh action, so the
            // data path is tested along with Accept.
            replay.DeSerialize(new Match3ActionSawp(Slot(2, 0).Index, Slot(3, 0).Index).Serialize());
            replay.Accept(swapItemsManager);
            RunUntilStable();

            Assert.Equal(1, turns);
            Assert.All(removed, item => Assert.False(item.GameObject));
        }

        [Fact]
        public void ASwapThatMakesNoRunIsSwappedBack()
        {
            OpenLevelFromStartButton();
            RunUntilStable();
            var turns = 0;
            var swapItemsManager = _container.Resolve<ISwapItemsManager>();
            swapItemsManager.CountTurnsChanged += (sender, e) => turns++;
            var left = Slot(0, 4).Item;
            var right = Slot(1, 4).Item;

            // The items at (0,4) and (1,4) make no run when swapped, so the swap is undone.
            swapItemsManager.ProcessSwap(Slot(0, 4).Index, Slot(1, 4).Index);
            RunUntilStable();

            Assert.Equal(0, turns);
            Assert.Same(left, Slot(0, 4).Item);
            Assert.Same(right, Slot(1, 4).Item);
        }

        [Fact]
        public void ASwapAcrossAWallIsRefused()
        {
            _container.Resolve<ILevelDownloadingManager>().LoadLevel("gd_level_0004");
            RunUntilStable();
            var turns = 0;
            var swapItemsManager = _container.Resolve<ISwapItemsManager>();
            swapItemsManager.CountTurnsChanged += (sender, e) => turns++;
            var left = Slot(2, 0).Item;
            var right = Slot(3, 0).Item;

            swapItemsManager.ProcessSwap(Slot(2, 0).Index, Slot(3, 0).Index);
            RunUntilStable();

            Assert.Equal(0, turns);
            Assert.Same(left, Slot(2, 0).Item);
            Assert.Same(right, Slot(3, 0).Item);

            // This swap does count, showing the turn handler works on this level and that the zero
            // above comes from the wall.
            swapItemsManager.ProcessSwap(Slot(1, 2).Index, Slot(2, 2).Index);
            RunUntilStable();

            Assert.Equal(1, turns);
        }

        [Fact]
        public void ABoardWithNoMoveLeftIsShuffledIntoOneWithAMove()
        {
            var turnFinder = _container.Resolve<ITurnFinder>();
            var types = new List<ItemType>();
            // Records the board as first filled, before the shuffle that a board with no move
            // gets.
            _slotsManager.Initialized += (sender, e) => types = _slotsManager.GetAllSlots(null).Select(s => s.Layer2Item).ToList();

            _container.Resolve<ILevelDownloadingManager>().LoadLevel("gd_level_0002");
            RunUntilStable();

            Assert.NotEqual(types, _slotsManager.GetAllSlots(null).Select(s => s.Layer2Item).ToList());
            Assert.NotNull(turnFinder.FindMoves().DataHelp);
        }

        [Fact]
        public void TheHintOfTheFirstLevelIsAMoveThatMakesARun()
        {
            OpenLevelFromStartButton();

            var hint = _container.Resolve<ITurnFinder>().FindMoves().DataHelp;

            Assert.Equal(new Vector2Int(1, 2), hint.from.SlotIndices);
            Assert.Equal(new Vector2Int(2, 2), hint.to.SlotIndices);
            Assert.Equal(3, hint.matching.Count);
        }

        [Fact]
        public void ARunOfFiveIsRatedFiveAndItsLineFlagged()
        {
            // Five slots in row 2 are built directly, with no level loaded, and given to the rate
            // calculator as one run.
            var slots = Enumerable.Range(0, 5).Select(x => (ISlot)new Slot(x, new Vector2Int(x, 2), Vector3.zero)).ToList();

            var rates = _container.Resolve<IRateDataCalculate>().ClaclulateRateData(slots);

            Assert.All(rates, r => Assert.Equal(5, r.rate));
            Assert.All(rates, r => Assert.True(r.isHorizontal && !r.isVertical));
        }

        [Fact]
        public void IndicesMapToCellsAtTheBoardsEdges()
        {
            OpenLevelFromStartButton();
            var indices = _container.Resolve<IIndicesHelper>();
            // GetIndicesFromPosition takes a screen point relative to the screen centre, hence the
            // subtraction.
            var centre = new Vector3(Screen.width, Screen.height, 0f) / 2f;

            // The index is y times 5 plus x: (4,4) gives 24, index 4 is (4,0) and index 20 is
            // (0,4).
            Assert.Equal(0, indices.GetIndex(0, 0));
            Assert.Equal(24, indices.GetIndex(4, 4));
            Assert.Equal(new Vector2Int(4, 0), indices.GetIndices(4));
            Assert.Equal(new Vector2Int(0, 4), indices.GetIndices(20));
            Assert.False(indices.IsValidIndices(5, 0));
            Assert.False(indices.IsValidIndex(25));
            Assert.Equal(24, indices.GetIndicesFromPosition(Camera.main.WorldToScreenPoint(Slot(4, 4).Position) - centre, out var corner));
            Assert.Equal(new Vector2Int(4, 4), corner);
            Assert.Equal(0, indices.GetIndicesFromPosition(Camera.main.WorldToScreenPoint(Slot(0, 0).Position) - centre, out _));
        }
    }
}
