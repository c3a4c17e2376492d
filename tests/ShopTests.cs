using Common;
using UnityEngine.Purchasing;
using Xunit;

namespace Match3Museum.Tests
{
    public class ShopTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Subscribes before Purchase and reads the result right after. A result that arrives later
        /// leaves null.
        /// </summary>
        private static EventArgsGeneric<IShopItem, bool> Buy(IShopManager shop)
        {
            EventArgsGeneric<IShopItem, bool> answer = null;
            shop.ShopItemProcessPurchaseComplete += (sender, e) => answer = e;
            shop.Purchase(shop.FindItemWithProductId("archeologist_pack"));
            return answer;
        }

        [Fact]
        public void APurchaseOnTheStoreStaysUnpaid()
        {
            var shop = Game.Start(Game.NewSaveFolder()).Container.Resolve<IShopManager>();
            Assert.True(shop.IsInitialized);

            var answer = Buy(shop);

            Assert.Equal("archeologist_pack", answer.SomeFirstObject.ID);
            Assert.False(answer.SomeSecondObject);
            // An unpaid purchase must add neither to the count nor to the revenue.
            Assert.Equal(0, shop.Count);
            Assert.Equal(0f, shop.Revenue);
        }

        [Fact]
        public void APaidPurchaseIsCountedAndSaved()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            container.Resolve<ISaveManager>().Activate();
            // Without this the store leaves the purchase unpaid, as in the test above.
            UnityPurchasing.PayNextPurchase();

            Assert.True(Buy(container.Resolve<IShopManager>()).SomeSecondObject);

            // A new start on the same folder, so the count and revenue must come from the save.
            var shop = Game.Start(folder).Container.Resolve<IShopManager>();
            Assert.Equal(1, shop.Count);
            Assert.Equal(4.99f, shop.Revenue);
        }
    }
}
