/*
 * Exercises the wallet and currency packs on fresh saves. It covers a reward that persists across
 * a restart, a reward item taken by another handler, refused overspending, and the merge, subtract
 * and compare rules of CurrencyPack.
 */
using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class EconomyTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void CoinsRewardedThroughTheRewardManagerAreStillInTheWalletAfterARestart()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            // Activate is called before the coins are added, and the second Game.Start on the same
            // folder must then see all 150.
            container.Resolve<ISaveManager>().Activate();
            container.Resolve<IPlayerWallet>().Add(CurrencyItemsHelper.FromCoins(150), new CurrencyDiffMetaData("scenario"), true);

            var wallet = Game.Start(folder).Container.Resolve<IPlayerWallet>();

            Assert.Equal(150, wallet.GetCoinsAmount());
        }

        [Fact]
        public void AnItemAnEarlierHandlerTakesNeverReachesTheWalletWhilePlainCoinsDo()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var wallet = container.Resolve<IPlayerWallet>();
            var reward = CurrencyItemsHelper.FromCoins(40);
            // The pack carries 40 coins and 60 unlimited-lives seconds. The test expects the
            // seconds to switch lives to unlimited rather than being stored, leaving 0 of them in
            // the wallet.
            reward.AddItem(new CurrencyItem(CurrencyItemType.UnlimitedLivesSeconds, 60));

            wallet.Add(reward, new CurrencyDiffMetaData("scenario"));

            Assert.Equal(40, wallet.GetCoinsAmount());
            Assert.Equal(0, wallet.GetAmountByCurrency(CurrencyItemType.UnlimitedLivesSeconds));
            Assert.True(container.Resolve<IEnergiesManager>().GetEnergyManager(CurrencyItemType.Lives).UnlimitedEnergyStatus);
        }

        [Fact]
        public void SpendingMoreThanTheWalletHoldsIsRefused()
        {
            var wallet = Game.Start(Game.NewSaveFolder()).Container.Resolve<IPlayerWallet>();
            wallet.Add(CurrencyPack.FromItem(CurrencyItemType.Coins, 30));
            var price = CurrencyPack.FromItem(CurrencyItemType.Coins, 50);

            Assert.False(wallet.CanSpend(price));
            // A refused Spend leaves the balance unchanged at 30, and spending 20 afterwards
            // leaves 10.
            wallet.Spend(price);
            Assert.Equal(30, wallet.GetCoinsAmount());

            wallet.Spend(CurrencyPack.FromItem(CurrencyItemType.Coins, 20));
            Assert.Equal(10, wallet.GetCoinsAmount());
        }

        [Fact]
        public void APackMergesByTypeSubtractsBelowZeroAndComparesSummedAmounts()
        {
            var pack = CurrencyPack.FromItem(CurrencyItemType.Coins, 3);
            pack.AddItem(new CurrencyItem(CurrencyItemType.Stars, 1));
            // A second Coins item merges into the existing one, so the pack holds two items: Coins
            // 3 + 2 = 5 and Stars 1.
            pack.AddItem(new CurrencyItem(CurrencyItemType.Coins, 2));
            Assert.Equal(2, pack.Items.Count);
            Assert.Equal(5, pack.GetCount(CurrencyItemType.Coins));

            // Subtraction is not clamped: Stars 1 - 4 = -3.
            pack.SubstrackPack(CurrencyPack.FromItem(CurrencyItemType.Stars, 4));
            Assert.Equal(-3, pack.GetCount(CurrencyItemType.Stars));

            var price = new CurrencyPack(new System.Collections.Generic.List<CurrencyItem>
            {
                new CurrencyItem(CurrencyItemType.Coins, 3),
                new CurrencyItem(CurrencyItemType.Coins, 3)
            });
            // The price lists Coins twice, so IsEnoughFor compares the summed 6 against 5 and
            // fails; 5 against 5 and an empty price both pass.
            Assert.False(pack.IsEnoughFor(price));
            Assert.True(pack.IsEnoughFor(CurrencyPack.FromItem(CurrencyItemType.Coins, 5)));
            Assert.True(pack.IsEnoughFor(new CurrencyPack()));
        }
    }
}
