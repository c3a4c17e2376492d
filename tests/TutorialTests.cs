/*
 * Drives tutorials through the tutorials aggregator and checks how their steps close and which
 * window ends up on top. It also checks that finished steps are recorded and skipped when the same
 * save folder is started again. RunTutorial builds a two-step tutorial from Steps and starts it.
 * The tests then click the tutorial window's named children, or use steps that finish at once.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Tutorial;
using Assets.scripts.Common.Tutorial;
using Common;
using Match3Museum.Popup;
using TMPro;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class TutorialTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Step 3 closes only by its button, while step 4 also closes on a tap. A step's scenario
        /// id is "tutorial_" plus its stepText, so step 4's id is tutorial_tutorial_step_4, which
        /// is the one checked as finished.
        /// </summary>
        private static readonly TutorialStepData[] Steps =
        {
            new TutorialStepData { stepText = "tutorial_step_3" },
            new TutorialStepData { stepText = "tutorial_step_4", isCloseWindowByTap = true }
        };

        /// <summary>
        /// Each step points at the HUD and waits for the tutorial window's close button; the
        /// second one also closes on a tap.
        /// </summary>
        private static void RunTutorial(DiContainer container)
        {
            var poolManager = container.Resolve<IPoolManager>();
            var scenarios = new List<IExtendedScenario>();
            foreach (var step in Steps)
            {
                // Each step gets its own command and its own composite scenario, so finishing is
                // recorded per step id.
                var command = poolManager.Create<PrePointOnUIElementScenarioCommand>(step, 0, LogicAtomWindow.HUD, EventSources.WND_TUTORIAL_BTN_CLOSE, new List<EventSources>());
                scenarios.Add(new ExtendedScenario(new TutorialCompositeScenario(new ScenarioId("tutorial_" + step.stepText), new List<IScenarioCommand> { command })));
            }
            var description = new TutorialDescription(new Tag("first_steps"), TutorialTypes.Story, scenarios);
            var aggregator = container.Resolve<ITutorialsAggregator>();
            aggregator.AddTutorial(description);
            aggregator.RunTutorial(description.Tag);
        }

        private static void Click(string button)
        {
            // Looks up whichever TutorialWindow is in the scene at call time, so after a step
            // changes it clicks the current one.
            Game.Click(Object.FindObjectOfType<TutorialWindow>(), button);
        }

        [Fact]
        public void ATutorialsStepsCloseByTheirButtonOrATapAreSavedAsFinishedAndDoNotRunAgainAfterARestart()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            container.Resolve<ISaveManager>().Activate();
            var uiManager = container.Resolve<IUIManager>();

            RunTutorial(container);
            // A tap does not close step 3, since only step 4 allows tap closing, so its text is
            // still shown.
            Click("_tapArea");
            Assert.Equal("Tap the tasks button to see what the museum needs", Object.FindObjectOfType<TutorialWindow>().transform.Find("_text").GetComponent<TextMeshProUGUI>().text);
            // The close button ends step 3, and the tutorial window stays on top for step 4.
            Click("_closeButton");
            Assert.Equal(LogicAtomWindow.TUTORIAL_WINDOW, uiManager.GetTopWindow().TypeWindow);
            // Step 4 closes on a tap, which ends the tutorial and leaves the HUD on top.
            Click("_tapArea");
            Assert.Equal(LogicAtomWindow.HUD, uiManager.GetTopWindow().TypeWindow);
            Assert.True(container.Resolve<IFinishedTutorialsManager>().IsFinished(new ScenarioId("tutorial_tutorial_step_4")));

            // Starting again from the same folder skips the finished steps, so no tutorial window
            // opens over the HUD.
            container = Game.Start(folder).Container;
            RunTutorial(container);

            Assert.Equal(LogicAtomWindow.HUD, container.Resolve<IUIManager>().GetTopWindow().TypeWindow);
        }

        [Fact]
        public void ATutorialWhoseStepsFinishAtOnceRunsToTheEnd()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var ran = new List<int>();
            var scenarios = new List<IExtendedScenario>();
            for (var i = 0; i < 2; i++)
            {
                // Copies i so each lambda keeps its own index. Capturing the shared loop variable
                // would make both lambdas add 2.
                var step = i;
                scenarios.Add(new ExtendedScenario(new TutorialCompositeScenario(new ScenarioId("instant_" + i),
                    new List<IScenarioCommand> { new OneActionScenarioCommand(() => ran.Add(step)) })));
            }
            var aggregator = container.Resolve<ITutorialsAggregator>();
            aggregator.AddTutorial(new TutorialDescription(new Tag("instant"), TutorialTypes.Story, scenarios));

            var steps = 0;
            aggregator.TutorialStep += (sender, e) => steps++;

            // Both one-action steps finish within this call, so ran is filled before RunTutorial
            // returns.
            aggregator.RunTutorial(new Tag("instant"));
            Assert.Equal(new[] { 0, 1 }, ran);
            Assert.True(container.Resolve<IFinishedTutorialsManager>().IsFinished(new ScenarioId("instant_1")));

            // After a reset the same tutorial runs again. TutorialStep fires for two steps per
            // run, four in all.
            aggregator.ResetTutorial(new Tag("instant"));
            aggregator.RunTutorial(new Tag("instant"));
            Assert.Equal(new[] { 0, 1, 0, 1 }, ran);
            Assert.Equal(4, steps);
        }

        /// <summary>
        /// The story's first block gives the objective and the story state, which start the
        /// objectives tutorial: it points at the HUD's objectives button, then at the first task's
        /// "do task", which a new player without stars clicks for nothing.
        /// </summary>
        [Fact]
        public void TheStoryTutorialLeadsANewPlayerToTheFirstTaskIsSavedAsFinishedAndDoesNotRunAgain()
        {
            var folder = Game.NewSaveFolder(true);
            var container = Game.Start(folder).Container;
            var uiManager = container.Resolve<IUIManager>();
            var objective = container.Resolve<IObjectivesManager>().GetCurrentObjective("objective_turn_on_the_lights");

            // The objectives tutorial already shows right after start, without a RunTutorial call
            // here.
            Assert.Equal("Tap the tasks button to see what the museum needs", Object.FindObjectOfType<TutorialWindow>().transform.Find("_text").GetComponent<TextMeshProUGUI>().text);
            Game.DoFirstTask();

            // The click on "do task" leaves the objective at stage 0, with the objective window on
            // top.
            Assert.Equal(0, objective.CurrentStageIndex);
            Assert.Equal(LogicAtomWindow.OBJECTIVE_WINDOW, uiManager.GetTopWindow().TypeWindow);
            Assert.True(container.Resolve<IFinishedTutorialsManager>().IsFinished(new ScenarioId("story_objectives_tutorial_scenario")));

            // Restarting from the same folder shows the HUD, not the tutorial again.
            uiManager = Game.Start(folder).Container.Resolve<IUIManager>();
            Assert.Equal(LogicAtomWindow.HUD, uiManager.GetTopWindow().TypeWindow);
        }
    }
}
