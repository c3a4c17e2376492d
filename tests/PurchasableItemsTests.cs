using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class PurchasableItemsTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void AnEventSellsTheCurrentObjectiveAndBuyingItFinishesItAndCountsForTheEvent()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var pool = container.Resolve<IPoolManager>();
            var items = container.Resolve<IPurchasableItemsAggregator>();
            var objectives = container.Resolve<IObjectivesManager>();
            var halloween = new CelebrationTypeInfo(CelebrationType.Halloween, string.Empty);
            // The item on sale is the current objective, so it has to be set before activation.
            container.Resolve<IPlayerProgress>().SetCurrentTask("objective_turn_on_the_lights", StoryChainType.Main);
            var bought = container.Resolve<ICheckDataFactory>().CreateCheck(new CheckData { name = "items_for_halloween_event", compare = "GreaterThanOrEquals", value = 1 });
            // Subscribed before the purchase, otherwise the count would not see it.
            bought.Subscribe();

            pool.Create<ActivatePurchasableItemsCommand>(StoryChainType.Main, halloween, "off", "on", CurrencyItemType.Stars).Do();
            var lights = items.GetPurchasableItems(halloween).First(i => i.Id == "objective_turn_on_the_lights");
            Assert.True(lights.IsAvailableForPurchase);
            Assert.Equal(new CurrencyItem(CurrencyItemType.Stars, 2), lights.Price);
            Assert.False(bought.Passed());

            // Handling the purchase directly bypasses the wallet; it alone finishes the objective
            // and counts for the event.
            items.HandlePurchasedItem(lights.Id, new CurrencyDiffMetaData("event"), lights.Price.Amount);

            Assert.True(objectives.IsObjectiveFinished("objective_turn_on_the_lights"));
            Assert.True(bought.Passed());
            pool.Create<DeactivatePurchasableItemsCommand>(halloween).Do();
            // Deactivating removes every item of the event.
            Assert.Empty(items.GetPurchasableItems(halloween));
        }
    }
}
