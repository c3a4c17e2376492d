/*
 * Checks the HUD's counters, its community window and the rules that decide what each HUD button
 * does. It also checks what a won level changes on the HUD. Each test boots its own game from a
 * new save folder and works the HUD only through its button names, as a player does. Frames are
 * run with Program.RunUntil wherever a change reaches the views later than the models.
 */
using System.Linq;
using Assets.scripts.Common.M3StartButtons;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Common;
using Match3;
using Match3Museum.Popup;
using TMPro;
using UnityEngine;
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
            // Reads the text of a named HUD child. Field names are the HUD's child names.
            string Text(string field) => hud.Find(field).GetComponent<TextMeshProUGUI>().text;
            Assert.Equal("0", Text("_moneyText"));
            Assert.Equal(wallet.GetLivesAmount().ToString(), Text("_lifeText"));
            var time = Text("_timeTillNextLifeText");
            // The timer shows two digits, a colon and two digits, such as "04:59".
            Assert.Matches(@"^\d\d:\d\d$", time);

            wallet.Add(CurrencyItemsHelper.FromCoins(150));
            wallet.Add(CurrencyPack.FromItem(CurrencyItemType.Lives, 2));
            // Waits until the timer's text differs from its first reading, after coins and two
            // lives were added.
            Program.RunUntil(() => Text("_timeTillNextLifeText") != time, Program.FrameLimit);

            Assert.Equal("150", Text("_moneyText"));
            Assert.Equal(wallet.GetLivesAmount().ToString(), Text("_lifeText"));
            Assert.NotEqual(time, Text("_timeTillNextLifeText"));
        }

        [Fact]
        public void TheCommunityButtonOpensTheCommunityWindowWhoseOkOpensThePageAndWhoseNotNowOnlyCloses()
        {
            var ui = Game.Start(Game.NewSaveFolder()).Container.Resolve<IUIManager>();

            Game.ClickHud("_fbCommunityButton");
            // "Not now" only closes the window and opens no page, so OpenedURL stays null.
            Game.Click(Object.FindObjectOfType<FacebookCommunityWindow>(), "_notNowButton");
            Assert.Null(ui.GetWindow(LogicAtomWindow.FACEBOOK_COMMUNITY_WINDOW));
            Assert.Null(Application.OpenedURL);

            Game.ClickHud("_fbCommunityButton");
            // "Ok" closes the window too, but it also opens the community page.
            Game.Click(Object.FindObjectOfType<FacebookCommunityWindow>(), "_okButton");
            Assert.Null(ui.GetWindow(LogicAtomWindow.FACEBOOK_COMMUNITY_WINDOW));
            Assert.Equal("https://community.example/match3museum", Application.OpenedURL);
        }

        /// <summary>
        /// A new player's objectives tutorial points at the objectives button: the play button
        /// does nothing until the step is done. The gallery button does nothing while the gallery
        /// is locked. The HUD shows the story group in the story and the gallery group in the gallery.
        /// </summary>
        [Fact]
        public void TheHudsButtonsStartTheLevelSwitchTheModeAndOpenTheirWindowsUnlessATutorialBlocksThem()
        {
            // A new player starts with an empty save, so the objectives tutorial is active.
            var container = Game.Start(Game.NewSaveFolder(true)).Container;
            var ui = container.Resolve<IUIManager>();
            var levelManager = container.Resolve<IMatch3LevelManager>();
            var states = container.Resolve<IStatesManager<GameStateTypes>>();
            var narrative = container.Resolve<INarrativeStatesController>();
            var hud = Object.FindObjectOfType<HudView>().transform;
            // Which of the three HUD groups are active, in this fixed order, so the arrays compare
            // by position.
            string[] Shown() => new[] { "_openGalleryButton", "_openStoryButton", "_picturesRoot" }.Where(b => hud.Find(b).gameObject.activeSelf).ToArray();
            Assert.Equal(new[] { "_openGalleryButton" }, Shown());
            Game.ClickHud("_startMatch3Button");
            // Thirty frames after clicking play, no level has started, because the tutorial blocks
            // the play button.
            Program.RunUntil(() => false, 30);
            Assert.False(levelManager.LevelStarted);

            Game.DoFirstTask();
            Assert.Equal(LogicAtomWindow.OBJECTIVE_WINDOW, ui.GetTopWindow().TypeWindow);
            Assert.Equal("Turn on the lights", Object.FindObjectOfType<ObjectiveWindowItem>().transform.Find("_description").GetComponent<TextMeshProUGUI>().text);
            // Escape closes the objective window. One frame lets the key be handled before the HUD
            // is clicked again.
            Input.PressKey(KeyCode.Escape);
            EngineLoop.Frame();
            Game.ClickHud("_openGalleryButton");
            // At player level 0 the gallery is locked, so its button leaves the game in the story.
            Assert.Equal(GameStateTypes.Story, states.CurrentState);

            // Level 1 unlocks the gallery, and the same click now switches the mode once the
            // narrative transition ends.
            container.Resolve<IPlayerProgress>().PlayerLevel = 1;
            Game.ClickHud("_openGalleryButton");
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Assert.Equal(GameStateTypes.Gallery, states.CurrentState);
            Assert.Equal(new[] { "_openStoryButton", "_picturesRoot" }, Shown());
            Game.ClickHud("_openLeaderboardButton");
            Assert.NotNull(ui.GetWindow(LogicAtomWindow.GALLERY_LEADERBOARD));
            Object.FindObjectOfType<GalleryLeaderboardNameWindow>().GetComponentInChildren<UnityEngine.UI.InputField>().text = "Ann";
            // Joins the leaderboard under a name before closing its window.
            Game.Click(Object.FindObjectOfType<GalleryLeaderboardNameWindow>(), "_joinButton");
            Game.Click(Object.FindObjectOfType<GalleryLeaderboardWindow>(), "_closeButton");

            Game.ClickHud("_openStoryButton");
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Assert.Equal(GameStateTypes.Story, states.CurrentState);
            Assert.Equal(new[] { "_openGalleryButton" }, Shown());
            Game.ClickHud("_openGalleryButton");
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Game.ClickStart(container);
            Assert.True(levelManager.LevelStarted);
            // In the gallery the play button is run by the gallery's start-button controller.
            Assert.IsType<GalleryM3StartButtonController>(container.Resolve<IStartM3ButtonsAggregator>().GetCurrentController());
        }

        /// <summary>
        /// Level 1 played from the HUD's play button to its win: the star it pays shows and the
        /// gallery, unlocked by the first main level, loses its lock.
        /// </summary>
        [Fact]
        public void AWonLevelShowsItsStarOnTheHudAndTheGalleryButtonLosesItsLock()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var levelManager = container.Resolve<IMatch3LevelManager>();
            var hud = Object.FindObjectOfType<HudView>().transform;
            // A fresh save shows 0 stars and the gallery's lock.
            Assert.Equal("0", hud.Find("_starsText").GetComponent<TextMeshProUGUI>().text);
            Assert.True(hud.Find("_galleryLock").gameObject.activeSelf);
            Assert.False(string.IsNullOrEmpty(hud.Find("_m3StartButtonView/_levelText").GetComponent<TextMeshProUGUI>().text));

            // Seed 1 gives a board that the hint loop wins.
            UnityEngine.Random.InitState(1);
            Game.ClickStart(container);
            while (levelManager.LevelStarted && !container.Resolve<IMatch3ObjectivesManager>().IsAllObjectivesDone)
            {
                Game.PlayHint(container);
            }
            // Waits for both HUD changes, since the star and the lock can update on different
            // frames.
            Program.RunUntil(() => !hud.Find("_galleryLock").gameObject.activeSelf && hud.Find("_starsText").GetComponent<TextMeshProUGUI>().text == "1", Program.FrameLimit);

            Assert.Equal("1", hud.Find("_starsText").GetComponent<TextMeshProUGUI>().text);
            Assert.False(hud.Find("_galleryLock").gameObject.activeSelf);
        }
    }
}
