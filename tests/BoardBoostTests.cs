/*
 * Adds board tests on walls, bombs, the lightning meter, boosts and replays to BoardTests, sharing
 * its container and slots manager. The helpers seed UnityEngine.Random before loading so refills
 * repeat, perform a swap or double-click, and then wait for RunUntilStable. Replay returns the
 * board as a comma-joined list of item types, so two runs compare as strings.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3;
using Match3Museum.Popup;
using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    public partial class BoardTests
    {
        private void LoadLevel(string level, int seed = 1)
        {
            Random.InitState(seed);
            _container.Resolve<ILevelDownloadingManager>().LoadLevel(level);
            RunUntilStable();
        }

        /// <summary>
        /// Takes column and row, converts both cells to slot indices for the swap manager, then
        /// waits for the board to settle.
        /// </summary>
        private void Swap(int x1, int y1, int x2, int y2)
        {
            _container.Resolve<ISwapItemsManager>().ProcessSwap(Slot(x1, y1).Index, Slot(x2, y2).Index);
            RunUntilStable();
        }

        [Fact]
        public void AWallNextToMatchesShowsItsHpLosesItBreaksAndHoldsTheItemsAboveUntilThen()
        {
            LoadLevel("gd_level_0011");
            var borders = _container.Resolve<IBordersManager>();
            var above = Slot(1, 1).Item;
            // The cast to Slot reaches the cell's view; the wall under cell (1,1) is its
            // border_bottom child, whose children show the wall's hit points.
            var wall = ((Slot)Slot(1, 1)).View.Find("border_bottom");
            Assert.True(wall.GetChild(2).gameObject.activeInHierarchy);

            Swap(2, 0, 3, 0);

            Assert.Same(above, Slot(1, 1).Item);
            Assert.True(borders.ContainsBorder(Slot(1, 1).Index, ItemType.border_bottom));
            Assert.True(wall.GetChild(1).gameObject.activeInHierarchy);
            // activeSelf checks that the full-hp child itself was turned off, not just hidden by a
            // parent.
            Assert.False(wall.GetChild(2).gameObject.activeSelf);

            Swap(2, 0, 2, 1);

            Assert.False(borders.ContainsBorder(Slot(1, 1).Index, ItemType.border_bottom));
            Assert.NotSame(above, Slot(1, 1).Item);
            Assert.False(wall.gameObject.activeSelf);
            Assert.Equal(MoveResult.Success, borders.CanSwap(Slot(1, 1), Slot(1, 0)));
        }

        [Fact]
        public void AHintNeverNamesASwapAcrossAWall()
        {
            LoadLevel("gd_level_0012");

            var hint = _container.Resolve<ITurnFinder>().FindMoves().DataHelp;

            Assert.Equal(MoveResult.Success, _container.Resolve<IBordersManager>().CanSwap(hint.from, hint.to));
        }

        /// <summary>
        /// Each click is a press and a release, each given its own frame; two such clicks make the
        /// double-click.
        /// </summary>
        private void DoubleClick(ISlot slot)
        {
            var position = Camera.main.WorldToScreenPoint(slot.Position);
            for (var i = 0; i < 2; i++)
            {
                Input.MovePointer(position, true);
                EngineLoop.Frame();
                Input.MovePointer(position, false);
                EngineLoop.Frame();
            }
            RunUntilStable();
        }

        /// <summary>
        /// Offsets are added to the bomb's grid indices, and the bomb's own cell joins the hit
        /// list. For example, bomb_01 at (2,2) hits (3,2), (1,2), (2,3), (2,1) and (2,2). Items are
        /// captured per slot beforehand, so each must be gone exactly when its slot was hit, and
        /// refills do not count.
        /// </summary>
        private void AssertExplodes(ISlot bomb, params (int x, int y)[] pattern)
        {
            var hit = pattern.Select(p => _slotsManager.GetSlot(bomb.SlotIndices + new Vector2Int(p.x, p.y))).Append(bomb).ToList();
            var items = _slotsManager.GetAllSlots(null).ToDictionary(s => s, s => s.Item);

            DoubleClick(bomb);

            // Casting a GameObject to bool gives false once Unity has destroyed it.
            Assert.All(items, i => Assert.Equal(!hit.Contains(i.Key), (bool)i.Value.GameObject));
        }

        /// <summary>
        /// Single throws unless the board holds exactly one item of that type.
        /// </summary>
        private ISlot Find(ItemType type) => _slotsManager.GetAllSlots(s => s.Layer2Item == type).Single();

        [Fact]
        public void TwoBombTypesDestroyTheCellsOfTheirOwnPatterns()
        {
            LoadLevel("gd_level_0013");

            AssertExplodes(Find(ItemType.bomb_01), (1, 0), (-1, 0), (0, 1), (0, -1));
            AssertExplodes(Find(ItemType.bomb_02), (1, 0), (-1, 0), (0, 1), (0, -1), (1, 1), (-1, 1), (1, -1), (-1, -1));
        }

        [Fact]
        public void ExplosionsFillTheLightningMeterAndItsLightningStrikesEveryItemOfTheTypeItIsSwappedWith()
        {
            LoadLevel("gd_level_0013");
            var meter = _container.Resolve<ILightningEnergyHandler>();
            var levelManager = _container.Resolve<IMatch3LevelManager>();

            new Match3ActionDoubleClick(Find(ItemType.bomb_01).Index).Accept(levelManager);
            RunUntilStable();
            // One bomb fills the meter halfway. The second fills it, so it resets to 0 and one
            // lightning item appears on the board.
            Assert.Equal(0.5f, meter.CurrentBoostLightningProgress);
            Assert.Empty(_slotsManager.GetAllSlots(s => s.Layer2Item == ItemType.lightning));
            new Match3ActionDoubleClick(Find(ItemType.bomb_02).Index).Accept(levelManager);
            RunUntilStable();

            var lightning = Find(ItemType.lightning);
            Assert.Equal(0f, meter.CurrentBoostLightningProgress);
            var neighbour = new[] { Vector2Int.left, Vector2Int.right, Vector2Int.up, Vector2Int.down }.Select(d => _slotsManager.GetSlot(lightning.SlotIndices + d)).First(s => s != null);
            // Every item of the neighbour's type, plus the lightning itself, is captured before
            // the swap so refilled items cannot satisfy the check.
            var struck = _slotsManager.GetAllSlots(s => s.Layer2Item == neighbour.Layer2Item).Select(s => s.Item).Append(lightning.Item).ToList();
            Swap(lightning.SlotIndices.x, lightning.SlotIndices.y, neighbour.SlotIndices.x, neighbour.SlotIndices.y);

            Assert.All(struck, item => Assert.False(item.GameObject));
        }

        [Fact]
        public void ChosenBoostsArePutOnTheBoardOrDigAndAreTakenFromTheirCounts()
        {
            var config = _container.Resolve<IBoostCountsConfig>();
            var boosts = CurrencyPack.FromItems(new[] { CurrencyItemType.Shovels, CurrencyItemType.Bombs }.Select(t => new CurrencyItem(t, config.GetCount(t))));
            var levelManager = _container.Resolve<IMatch3LevelManager>();
            // Boosts are set when the match-3 window opens, before the board is filled. The same
            // pack is read afterwards, so its counts show what was taken.
            _container.Resolve<IUIManager>().OpenWindowEvent += (sender, e) => { if (e.SomeObject.TypeWindow == LogicAtomWindow.MATCH3_WINDOW) levelManager.SetBoosts(boosts); };
            Random.InitState(1);
            OpenLevelFromStartButton();
            RunUntilStable();
            Assert.Single(_slotsManager.GetAllSlots(s => s.Layer2Item == ItemType.bomb_01));
            Assert.Equal(0, boosts.GetCount(CurrencyItemType.Bombs));
            var dug = Slot(2, 2).Item;
            var fallen = Slot(2, 3).Item;

            new Match3ActionBoostShovel(Slot(2, 2).Index).Accept(levelManager);
            RunUntilStable();

            Assert.False(dug.GameObject);
            Assert.Same(fallen, Slot(2, 2).Item);
            Assert.Equal(0, boosts.GetCount(CurrencyItemType.Shovels));
        }

        [Fact]
        public void AShovelWithACountOfZeroIsNotUsed()
        {
            OpenLevelFromStartButton();
            RunUntilStable();
            var levelManager = _container.Resolve<IMatch3LevelManager>();
            levelManager.SetBoosts(CurrencyPack.FromItem(CurrencyItemType.Shovels, 0));
            var item = Slot(2, 2).Item;

            levelManager.UseShovel(Slot(2, 2).Index);
            RunUntilStable();

            Assert.Same(item, Slot(2, 2).Item);
            Assert.True(item.GameObject);
        }

        /// <summary>
        /// Always seeds 7, so replays of one record refill alike. The "class" entry holds the
        /// action's full type name, which is looked up in RecordAction's assembly and built with a
        /// parameterless constructor. Each action is then offered to the slots, swap and level
        /// managers in turn.
        /// </summary>
        private string Replay(List<string> record)
        {
            Random.InitState(7);
            foreach (var json in record)
            {
                var data = (Dictionary<string, object>)MiniJSON.jsonDecode(json);
                var action = (RecordAction)typeof(RecordAction).Assembly.GetType((string)data["class"]).GetConstructor(System.Type.EmptyTypes).Invoke(null);
                action.DeSerialize(data);
                action.Accept(_slotsManager);
                action.Accept(_container.Resolve<ISwapItemsManager>());
                action.Accept(_container.Resolve<IMatch3LevelManager>());
                RunUntilStable();
            }
            return string.Join(",", _slotsManager.GetAllSlots(null).Select(s => s.Layer2Item));
        }

        [Fact]
        public void ALevelRecordedFromItsStartReplaysToTheSameBoard()
        {
            LoadLevel("gd_level_0003");
            var start = string.Join(",", _slotsManager.GetAllSlots(null).Select(s => s.Layer2Item));
            var hint = _container.Resolve<ITurnFinder>().FindMoves().DataHelp;
            // The record starts with an Initialize action listing every slot's item type. A replay
            // therefore sets the whole board before the hinted swap, the cheat bomb_02 at index 12
            // and its double-click.
            var record = new RecordAction[]
            {
                new Match3ActionInitialize(_slotsManager.GetAllSlots(null).ToDictionary(s => s.Index, s => s.Layer2Item)),
                new Match3ActionSawp(hint.from.Index, hint.to.Index),
                new Match3ActionCheatCreateItem(12, ItemType.bomb_02),
                new Match3ActionDoubleClick(12)
            }.Select(a => MiniJSON.jsonEncode(a.Serialize())).ToList();
            var played = Replay(record);

            // Reloading with seed 2 gives a different board, so the equal result below comes from
            // the Initialize action, not from the board being left as it was.
            LoadLevel("gd_level_0003", 2);
            Assert.NotEqual(start, string.Join(",", _slotsManager.GetAllSlots(null).Select(s => s.Layer2Item)));

            Assert.Equal(played, Replay(record));
        }
    }
}
