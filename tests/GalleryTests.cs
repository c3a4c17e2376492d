using System.Linq;
using Assets.scripts.Common.Leaderboards;
using Match3Museum.Popup;
using TMPro;
using UnityEngine.UI;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class GalleryTests : IClassFixture<ServerFixture>
    {
        private readonly DiContainer _container = Game.Start(Game.NewSaveFolder()).Container;

        [Fact]
        public void ThePlayerJoinsTheLeaderboardUnderTheNameTheyTypeAndTheirScoreShowsOnIt()
        {
            var leaderboards = _container.Resolve<ILeaderboardsController>();
            leaderboards.SetPlayerScore("leaderboard", 42);
            _container.Resolve<IUIManager>().CreateWindow(LogicAtomWindow.GALLERY_LEADERBOARD);

            var nameView = Object.FindObjectOfType<GalleryLeaderboardNameWindow>();
            nameView.GetComponentInChildren<InputField>().text = "Ann";
            nameView.GetComponentInChildren<Button>().onClick.Invoke();
            Program.RunUntil(() => PlankTexts().Contains("Ann"), Program.FrameLimit);

            Assert.True(leaderboards.IsJoined("leaderboard"));
            Assert.Equal("Ann", _container.Resolve<IPlayerNameHolder>().Name);
            Assert.Contains("42", PlankTexts());
        }

        [Fact]
        public void ALeaderboardCallForAUidReachesThatUidsBoard()
        {
            var leaderboards = _container.Instantiate<LeaderboardsController>((object)new[] { "first", "second" });
            leaderboards.Join("second", "Bob");
            Program.RunUntil(() => !leaderboards.IsUpdateInProgress, Program.FrameLimit);
            leaderboards.SetPlayerScore("second", 9);
            leaderboards.SetPlayerScore("first", 5);
            Program.RunUntil(() => !leaderboards.IsUpdateInProgress, Program.FrameLimit);
            leaderboards.UpdateLeaderboardAsync("second");
            Program.RunUntil(() => !leaderboards.IsUpdateInProgress, Program.FrameLimit);

            Assert.False(leaderboards.IsJoined("first"));
            Assert.True(leaderboards.IsJoined("second"));
            Assert.Equal(9, leaderboards.GetLeaderboardData("second").Score);
            Assert.Equal(new[] { "Bob" }, leaderboards.GetLeaderboardData("second").CreateRecordsList().Select(r => r.Name));
            Assert.Equal(0, leaderboards.GetLeaderboardData("first").RecordsCount);
        }

        private static string[] PlankTexts()
        {
            return Object.FindObjectsOfType<GalleryLeaderboardPlankComponent>().SelectMany(p => p.GetComponentsInChildren<TextMeshProUGUI>()).Select(t => t.text).ToArray();
        }
    }
}
