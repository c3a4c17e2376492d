using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Tutorial;
using Assets.scripts.Common.Tutorial;
using Common;
using Match3Museum.Popup;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public class TutorialTests : IClassFixture<ServerFixture>
    {
        private static readonly LogicAtomWindow[] Steps = { LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW, LogicAtomWindow.RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_WINDOW };

        /// <summary>
        /// Each step shows a window and is done when the player closes it.
        /// </summary>
        private static void RunTutorial(DiContainer container)
        {
            var poolManager = container.Resolve<IPoolManager>();
            var scenarios = new List<IExtendedScenario>();
            foreach (var window in Steps)
            {
                var command = poolManager.Create<ShowWindowScenarioCommand>(window, new Dictionary<TypeOfParam, object>(), false);
                scenarios.Add(new ExtendedScenario(new TutorialCompositeScenario(new ScenarioId("tutorial_" + window), new List<IScenarioCommand> { command })));
            }
            var description = new TutorialDescription(new Tag("first_steps"), TutorialTypes.Story, scenarios);
            var aggregator = container.Resolve<ITutorialsAggregator>();
            aggregator.AddTutorial(description);
            aggregator.RunTutorial(description.Tag);
        }

        [Fact]
        public void ATutorialRunsItsStepsIsSavedAsFinishedAndDoesNotRunAgainAfterARestart()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            container.Resolve<ISaveManager>().Activate();
            var uiManager = container.Resolve<IUIManager>();

            RunTutorial(container);
            foreach (var window in Steps)
            {
                Assert.Equal(window, uiManager.GetTopWindow().TypeWindow);
                uiManager.CloseWindow(window);
            }
            Assert.Equal(LogicAtomWindow.HUD, uiManager.GetTopWindow().TypeWindow);
            Assert.True(container.Resolve<IFinishedTutorialsManager>().IsFinished(new ScenarioId("tutorial_" + Steps[1])));

            container = Game.Start(folder).Container;
            RunTutorial(container);

            Assert.Equal(LogicAtomWindow.HUD, container.Resolve<IUIManager>().GetTopWindow().TypeWindow);
            Assert.True(container.Resolve<IFinishedTutorialsManager>().IsFinished(new ScenarioId("tutorial_" + Steps[0])));
        }
    }
}
