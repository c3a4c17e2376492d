using System.Linq;
using TMPro;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class LeaderboardTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public LeaderboardTests(ServerFixture server)
        {
            _server = server;
        }

        private static GalleryLeaderboardPlankComponent[] Rows()
        {
            return Object.FindObjectsOfType<GalleryLeaderboardPlankComponent>().Where(p => p.name != "_prototypePlank").ToArray();
        }

        [Fact]
        public void OnlyTheRowsOfPlacesWithAPrizeShowThePrizeButtonWhichShowsThatPrize()
        {
            Game.Start(Game.NewSaveFolder());
            Game.ClickHud("_openLeaderboardButton");
            Object.FindObjectOfType<GalleryLeaderboardNameWindow>().GetComponentInChildren<InputField>().text = "Ada";
            Game.Click(Object.FindObjectOfType<GalleryLeaderboardNameWindow>(), "_joinButton");
            Program.RunUntil(() => Rows().Length == 2, Program.FrameLimit);
            Assert.Equal(2, Rows().Length);
            Assert.All(Rows(), r => Assert.False(r.ShowRewardButton.gameObject.activeSelf));
            Game.Click(Object.FindObjectOfType<GalleryLeaderboardWindow>(), "_closeButton");

            _server.Server.League = 1;
            try
            {
                Game.ClickHud("_openLeaderboardButton");
                Program.RunUntil(() => Rows().Length == 2 && Rows().All(r => r.ShowRewardButton.gameObject.activeSelf), Program.FrameLimit);
                foreach (var row in Rows())
                {
                    row.ShowRewardButton.onClick.Invoke();
                    Assert.Equal("Coins x100\n", Object.FindObjectOfType<RewardTipsComponent>().GetComponentInChildren<TextMeshProUGUI>().text);
                }
            }
            finally
            {
                _server.Server.League = 0;
            }
        }
    }
}
