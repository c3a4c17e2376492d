using Common;
using TMPro;
using Xunit;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class HudTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void TheHudShowsLivesTheTimeToTheNextLifeAndCoinsAndFollowsTheirChanges()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var wallet = container.Resolve<IPlayerWallet>();
            var hud = Object.FindObjectOfType<HudView>().transform;
            string Text(string field) => hud.Find(field).GetComponent<TextMeshProUGUI>().text;
            Assert.Equal("0", Text("_moneyText"));
            Assert.Equal(wallet.GetLivesAmount().ToString(), Text("_lifeText"));
            var time = Text("_timeTillNextLifeText");
            Assert.Matches(@"^\d\d:\d\d$", time);

            wallet.Add(CurrencyItemsHelper.FromCoins(150));
            wallet.Add(CurrencyPack.FromItem(CurrencyItemType.Lives, 2));
            Program.RunUntil(() => Text("_timeTillNextLifeText") != time, Program.FrameLimit);

            Assert.Equal("150", Text("_moneyText"));
            Assert.Equal(wallet.GetLivesAmount().ToString(), Text("_lifeText"));
            Assert.NotEqual(time, Text("_timeTillNextLifeText"));
        }
    }
}
