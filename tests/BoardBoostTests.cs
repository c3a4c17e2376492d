using System.Collections.Generic;
using System.Linq;
using Common;
using Match3;
using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    public partial class BoardTests
    {
        private void LoadLevel(string level)
        {
            Random.InitState(1);
            _container.Resolve<ILevelDownloadingManager>().LoadLevel(level);
            RunUntilStable();
        }

        private void Swap(int x1, int y1, int x2, int y2)
        {
            _container.Resolve<ISwapItemsManager>().ProcessSwap(Slot(x1, y1).Index, Slot(x2, y2).Index);
            RunUntilStable();
        }

        [Fact]
        public void AWallNextToMatchesLosesHpBreaksAndHoldsTheItemsAboveUntilThen()
        {
            LoadLevel("gd_level_0005");
            var borders = _container.Resolve<IBordersManager>();
            var above = Slot(1, 1).Item;

            Swap(2, 0, 3, 0);

            Assert.Same(above, Slot(1, 1).Item);
            Assert.True(borders.ContainsBorder(Slot(1, 1).Index, ItemType.border_bottom));

            Swap(2, 0, 2, 1);

            Assert.False(borders.ContainsBorder(Slot(1, 1).Index, ItemType.border_bottom));
            Assert.NotSame(above, Slot(1, 1).Item);
        }

        [Fact]
        public void AHintNeverNamesASwapAcrossAWall()
        {
            LoadLevel("gd_level_0006");

            var hint = _container.Resolve<ITurnFinder>().FindMoves().DataHelp;

            Assert.Equal(MoveResult.Success, _container.Resolve<IBordersManager>().CanSwap(hint.from, hint.to));
        }
    }
}
