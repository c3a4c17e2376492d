using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class ShopTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void APurchaseOnTheStoreStaysUnpaid()
        {
            var shop = Game.Start(Game.NewSaveFolder()).Container.Resolve<IShopManager>();
            Assert.True(shop.IsInitialized);
            EventArgsGeneric<IShopItem, bool> answer = null;
            shop.ShopItemProcessPurchaseComplete += (sender, e) => answer = e;

            shop.Purchase(shop.FindItemWithProductId("archeologist_pack"));

            Assert.Equal("archeologist_pack", answer.SomeFirstObject.ID);
            Assert.False(answer.SomeSecondObject);
            Assert.Equal(0, shop.Count);
            Assert.Equal(0f, shop.Revenue);
        }
    }
}
