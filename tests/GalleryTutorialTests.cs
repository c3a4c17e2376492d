/*
 * Plays a new player's path from the first won story level into the gallery tutorial. It checks
 * the welcome window, the tutorial arrow's placement, the grant of gallery lives, the single wood
 * chest and that the tutorial is marked finished. It then restarts from the same folder to check
 * that the tutorial does not come back.
 */
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Tutorial;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Common;
using Match3;
using Match3Museum.Popup;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class GalleryTutorialTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// The gallery button's place stands for the HUD prefab's layout (blank views sit at the
        /// origin); the step's arrow is there plus the step's offset.
        /// </summary>
        [Fact]
        public void TheFirstWonLevelStartsTheGalleryTutorialWhoseStepsLeadByClicksIntoAGalleryLevelWithTheWoodChestOnce()
        {
            // This save has the story tutorial done but none of the gallery's, so the first win
            // can start the gallery tutorial.
            var folder = Game.NewSaveFolder(galleryTutorialSeen: false);
            var container = Game.Start(folder).Container;
            var wallet = container.Resolve<IPlayerWallet>();
            var hud = Object.FindObjectOfType<HudView>().transform;
            // Seed 1 makes the level's hints lead to a win.
            Random.InitState(1);
            Game.ClickStart(container);
            while (!container.Resolve<IMatch3ObjectivesManager>().IsAllObjectivesDone)
            {
                Game.PlayHint(container);
            }
            Program.RunUntil(() => Object.FindObjectOfType<WinWindow>()?.transform.Find("_continueButton").gameObject.activeSelf == true, Program.FrameLimit);
            // The win window must still be on top with no welcome window. The gallery tutorial
            // waits for the continue click.
            Program.RunUntil(() => false, 60);
            Assert.Equal(LogicAtomWindow.MATCH3_WINDOW, container.Resolve<IUIManager>().GetTopWindow().TypeWindow);
            Assert.Null(Object.FindObjectOfType<GalleryWelcomeWindow>());
            Game.Click(Object.FindObjectOfType<WinWindow>(), "_continueButton");
            Program.RunUntil(() => Object.FindObjectOfType<GalleryWelcomeWindow>() != null, Program.FrameLimit);

            Assert.Equal(0, wallet.GetAmountByCurrency(CurrencyItemType.GalleryLives));
            // With the button placed at (3, 2, 0), the arrow found at (2.5, 2.5, 0) means this
            // step's offset is (-0.5, 0.5, 0).
            hud.Find("_openGalleryButton").position = new Vector3(3f, 2f, 0f);
            Game.Click(Object.FindObjectOfType<GalleryWelcomeWindow>(), "_playButton");
            Assert.Equal(new Vector3(2.5f, 2.5f, 0f), Object.FindObjectOfType<TutorialWindow>().transform.Find("_arrow").position);
            Game.ClickHud("_openGalleryButton");
            Program.RunUntil(() => !container.Resolve<INarrativeStatesController>().IsInProgress && Object.FindObjectOfType<TutorialWindow>() != null, Program.FrameLimit);

            Assert.Equal(GameStateTypes.Gallery, container.Resolve<IStatesManager<GameStateTypes>>().CurrentState);
            // Entering the gallery through the tutorial turns 0 gallery lives into 5.
            Assert.Equal(5, wallet.GetAmountByCurrency(CurrencyItemType.GalleryLives));
            Game.ClickStart(container);
            Game.PlayHint(container);
            // One hinted move is enough for the level's extra reward to hold one wood chest.
            Assert.Equal(1, container.Resolve<IM3Reward>().AdditionalReward.GetCount(CurrencyItemType.GalleryM3ChestWood));
            Assert.True(container.Resolve<IFinishedTutorialsManager>().IsFinished(new ScenarioId("first_gallery_scenario")));

            // A restart from the same folder lands on the HUD, so the finished tutorial is saved
            // and does not start again.
            container = Game.Start(folder).Container;
            Assert.Equal(LogicAtomWindow.HUD, container.Resolve<IUIManager>().GetTopWindow().TypeWindow);
        }
    }
}
