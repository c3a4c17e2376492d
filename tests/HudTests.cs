using Assets.scripts.Common.M3StartButtons;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Common;
using Match3;
using Match3Museum.Popup;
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

        /// <summary>
        /// A new player's objectives tutorial points at the objectives button: the play button
        /// does nothing until the step is done. The gallery button does nothing while the gallery
        /// is locked.
        /// </summary>
        [Fact]
        public void TheHudsButtonsStartTheLevelSwitchTheModeAndOpenTheirWindowsUnlessATutorialBlocksThem()
        {
            var container = Game.Start(Game.NewSaveFolder(true)).Container;
            var ui = container.Resolve<IUIManager>();
            var levelManager = container.Resolve<IMatch3LevelManager>();
            var states = container.Resolve<IStatesManager<GameStateTypes>>();
            var narrative = container.Resolve<INarrativeStatesController>();
            Game.ClickHud("_startMatch3Button");
            Program.RunUntil(() => false, 30);
            Assert.False(levelManager.LevelStarted);

            Game.ClickHud("_openObjectiveButton");
            Assert.NotNull(ui.GetWindow(LogicAtomWindow.OBJECTIVE_WINDOW));
            ui.CloseWindow(LogicAtomWindow.TUTORIAL_WINDOW);
            ui.CloseWindow(LogicAtomWindow.OBJECTIVE_WINDOW);
            Game.ClickHud("_openGalleryButton");
            Assert.Equal(GameStateTypes.Story, states.CurrentState);

            container.Resolve<IPlayerProgress>().PlayerLevel = 1;
            Game.ClickHud("_openGalleryButton");
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Assert.Equal(GameStateTypes.Gallery, states.CurrentState);
            Game.ClickHud("_openLeaderboardButton");
            Assert.NotNull(ui.GetWindow(LogicAtomWindow.GALLERY_LEADERBOARD));
            ui.CloseWindow(LogicAtomWindow.GALLERY_LEADERBOARD_NAME);
            ui.CloseWindow(LogicAtomWindow.GALLERY_LEADERBOARD);

            Game.ClickHud("_openStoryButton");
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Assert.Equal(GameStateTypes.Story, states.CurrentState);
            Game.ClickHud("_openGalleryButton");
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Game.ClickStart(container);
            Assert.True(levelManager.LevelStarted);
            Assert.IsType<GalleryM3StartButtonController>(container.Resolve<IStartM3ButtonsAggregator>().GetCurrentController());
        }
    }
}
