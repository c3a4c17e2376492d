/*
 * Checks that adding one random free gallery piece marks exactly one puzzle as new, with id "0_"
 * followed by that piece's room.
 */
using System.Linq;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.NewItemsNotifications;
using Xunit;

namespace Match3Museum.Tests
{
    public class NewItemsTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void ACollectedPicturePieceMarksItsPuzzleAsNew()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var newItems = container.Resolve<INewItemsManager>();
            Assert.Empty(newItems.GetItems(NewItemTypes.Puzzle));

            var piece = container.Resolve<IPlayerGalleryPicturesController>().AddRandomFreePieces(0, 1).Single();

            Assert.Equal("0_" + piece.Room, newItems.GetItems(NewItemTypes.Puzzle).Single().Id);
        }
    }
}
