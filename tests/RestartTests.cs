using System.IO;
using Common;
using Xunit;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class RestartTests : IClassFixture<ServerFixture>
    {
        private const string Objective = "objective_turn_on_the_lights";

        /// <summary>
        /// Writes a save with the tutorial done, the objective finished and the intro block at the
        /// given command index, then starts from it. The index decides the restart: 100 triggers
        /// it, 2 does not.
        /// </summary>
        private static IPlayerWallet StartFromSaveAt(int commandIndex, out IObjectivesManager objectives, string folder = null)
        {
            folder = folder ?? Game.NewSaveFolder();
            File.WriteAllText(Path.Combine(folder, "save.json"), "{\"tutorial_finished_scenarios\":[\"story_objectives_tutorial_scenario\"],\"flow_blocks\":{\"blocks\":[{\"n\":\"chapter1_intro\",\"i\":" + commandIndex
                + "}],\"variables\":[]},\"objectives_data\":{\"current_quests\":{},\"finished_quests\":{\"Main\":[\"" + Objective + "\"]}}}");
            var container = Game.Start(folder).Container;
            objectives = container.Resolve<IObjectivesManager>();
            return container.Resolve<IPlayerWallet>();
        }

        [Fact]
        public void ASaveWhoseChapterNeedsARestartIsRestartedAndItsStarsPaidBack()
        {
            // The restart un-finishes the objective and pays back its 2 stars.
            var wallet = StartFromSaveAt(100, out var objectives);

            Assert.False(objectives.IsObjectiveFinished(Objective));
            Assert.Equal(2, wallet.GetAmountByCurrency(CurrencyItemType.Stars));
        }

        [Fact]
        public void TheRestartTellsThePlayerOnceByItsPopup()
        {
            var folder = Game.NewSaveFolder();
            StartFromSaveAt(100, out _, folder);
            Program.RunUntil(() => Object.FindObjectOfType<RestartFirstChapterProgressRevertedWindow>() != null, Program.FrameLimit);

            Game.Click(Object.FindObjectOfType<RestartFirstChapterProgressRevertedWindow>(), "_closeButton");
            Assert.Null(Object.FindObjectOfType<RestartFirstChapterProgressRevertedWindow>());

            // A second start on the same folder must not show the popup again; 60 frames give it
            // time to appear if it would.
            Game.Start(folder);
            Program.RunUntil(() => false, 60);
            Assert.Null(Object.FindObjectOfType<RestartFirstChapterProgressRevertedWindow>());
        }

        [Fact]
        public void AChapterThatNeedsNoRestartIsLeftAlone()
        {
            var wallet = StartFromSaveAt(2, out var objectives);

            Assert.True(objectives.IsObjectiveFinished(Objective));
            // Without a restart no stars are paid back.
            Assert.Equal(0, wallet.GetAmountByCurrency(CurrencyItemType.Stars));
            Program.RunUntil(() => false, 60);
            Assert.Null(Object.FindObjectOfType<RestartFirstChapterProgressRevertedWindow>());
        }
    }
}
