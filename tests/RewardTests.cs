using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class RewardTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void AnEventsRewardIsGivenOnceItsProgressReachesItAndNotAgainAfterARestartUntilReset()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            var pool = container.Resolve<IPoolManager>();
            var halloween = new CelebrationTypeInfo(CelebrationType.Halloween, string.Empty);
            var wallet = container.Resolve<IPlayerWallet>();
            var coins = wallet.GetCoinsAmount();
            container.Resolve<IPlayerProgress>().SetCurrentTask("objective_turn_on_the_lights", StoryChainType.Main);
            pool.Create<ActivatePurchasableItemsCommand>(StoryChainType.Main, halloween, "off", "on", CurrencyItemType.Stars).Do();
            pool.Create<ActivateCelebrationRewardsCommand>(halloween).Do();
            var rewards = container.Resolve<ICelebrationRewardsManager>();
            // Two tiers, needing progress 1 and 2.
            Assert.Equal(new[] { 1, 2 }, rewards.GetRewardFullInfoList(halloween).Select(r => r.NeededAmount));

            // The progress from this purchase reaches the first tier but not the second.
            container.Resolve<IPurchasableItemsAggregator>().HandlePurchasedItem("objective_turn_on_the_lights", new CurrencyDiffMetaData("event"), 2);
            Program.RunUntil(() => wallet.GetCoinsAmount() > coins, Program.FrameLimit);

            // The first tier pays 50 coins.
            Assert.Equal(coins + 50, wallet.GetCoinsAmount());
            Assert.Equal(new[] { true, false }, rewards.GetRewardListForCelebrationTypeInfo(halloween).Select(r => r.IsTaken));

            // The taken flag is saved, so activating again after a restart neither clears it nor
            // pays a second time.
            container = Game.Start(folder).Container;
            rewards = container.Resolve<ICelebrationRewardsManager>();
            container.Resolve<IPoolManager>().Create<ActivateCelebrationRewardsCommand>(halloween).Do();
            Assert.True(rewards.GetRewardListForCelebrationTypeInfo(halloween)[0].IsTaken);
            Assert.Equal(coins + 50, container.Resolve<IPlayerWallet>().GetCoinsAmount());
            // Only the reset command clears the taken flag.
            container.Resolve<IPoolManager>().Create<ResetRewardsCommand>(halloween).Do();
            Assert.False(rewards.GetRewardListForCelebrationTypeInfo(halloween)[0].IsTaken);
        }
    }
}
