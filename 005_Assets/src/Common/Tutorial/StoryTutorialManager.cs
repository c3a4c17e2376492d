/*
 * Sets up the story-mode objectives tutorial and feeds its scenarios one at a time into the
 * scenario queue. InitTutorials rebuilds the scenario list, drops scenarios already marked
 * finished and queues the first one left. When a queued scenario finishes, its handlers are
 * detached, the index advances and the next one is queued. Step completions of the active scenario
 * are re-raised as TutorialStep with the scenario's ID.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Tutorial;
using Assets.scripts.Common.States.Narrative;
using Match3Museum;

namespace Common.Tutorial
{
    public class StoryTutorialManager : IStoryTutorialManager
    {
        private readonly IPoolManager _poolManager;
        private readonly IScenariosQueue _scenariosQueue;
        private readonly IFinishedTutorialsManager _finishedTutorialsManager;

        public StoryTutorialManager(IPoolManager poolManager, IScenariosQueue scenariosQueue, IFinishedTutorialsManager finishedTutorialsManager)
        {
            _poolManager = poolManager;
            _scenariosQueue = scenariosQueue;
            _finishedTutorialsManager = finishedTutorialsManager;
        }

        /// <summary>
        /// Raised for each finished step of the active scenario, carrying the step value and the
        /// scenario ID.
        /// </summary>
        public event System.EventHandler<EventArgsGeneric<int, ScenarioId>> TutorialStep;

        private readonly List<ExtendedScenario> _scenariosList = new List<ExtendedScenario>();
        /// <summary>
        /// Position in _scenariosList of the queued scenario; it advances only when that scenario
        /// finishes.
        /// </summary>
        private int _currentScenarioIndex;

        /// <summary>
        /// Resetting list and index lets repeated calls start over; finished scenarios are filtered
        /// out before queueing, so they are not queued again.
        /// </summary>
        public void InitTutorials()
        {
            _scenariosList.Clear();
            _currentScenarioIndex = 0;

            CreateScenario();

            _scenariosList.RemoveAll(t => _finishedTutorialsManager.IsFinished(t.Scenario.Id));
            TryToStartNextScenario();
        }

        /// <summary>
        /// Builds one two-step scenario, first pointing at the HUD objective button and then at the
        /// task entry in the objective window, and adds it with its gating conditions.
        /// </summary>
        private void CreateScenario()
        {
            var openHud = _poolManager.Create<PointOnUIElementScenarioCommand>(new TutorialStepData()
            {
                useArrow = true,
                stepText = "tutorial_step_3",
                isCloseWindowByTap = false,
                arrowOffset = new UnityEngine.Vector3(0.5f, 0.5f),
                tutorPanelPos = new UnityEngine.Vector3(0f, -430f),
                areaScale = new UnityEngine.Vector3(40, 40f),
                EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_OBJECTIVE),
                angle = 135f
            },
            LogicAtomWindow.HUD,
            EventSources.HUD_OPEN_OBJECTIVE,
            new List<EventSources>(), 0);

            var openTask = _poolManager.Create<PointOnUIElementScenarioCommand>(new TutorialStepData()
            {
                useArrow = true,
                stepText = "tutorial_step_4",
                isCloseWindowByTap = false,
                arrowOffset = new UnityEngine.Vector3(1.5f, 0.4f),
                tutorPanelPos = new UnityEngine.Vector3(0f, -430f),
                areaScale = new UnityEngine.Vector3(112f, 25f),
                TypeOfShape = TypeOfShape.Square,
                EnabledButton = new TutorialButtonInfo(EventSources.OBJECTIVE_WND_DOTASK),
                angle = 135f
            },
            LogicAtomWindow.OBJECTIVE_WINDOW,
            EventSources.OBJECTIVE_WND_ITEM, 
            new List<EventSources>(){EventSources.OBJECTIVE_WND_DOTASK}, 0);

            var tutorialScenario = _poolManager.Create<TutorialCompositeScenario>(new ScenarioId("story_objectives_tutorial_scenario"), new List<IScenarioCommand>()
            {
                openHud,
                openTask
            });

            // Gates the scenario on story narrative state, no level loading, the HUD as top window
            // and the objective_turn_on_the_lights objective being active.
            var conditions = new List<IScenarioCondition>
            {
                _poolManager.Create<NarrativeStateCondition>(NarrativeStateTypes.Story),
                _poolManager.Create<NoLoadingLevelCondition>(),
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                _poolManager.Create<ObjectiveActiveCondition>("objective_turn_on_the_lights"),
            };

            var scenario = new ExtendedScenario(tutorialScenario, new MultiplePopupCondition(conditions));
            _scenariosList.Add(scenario);
        }

        protected virtual void OnTutorialStep(EventArgsGeneric<int, ScenarioId> e) => TutorialStep?.Invoke(this, e);

        /// <summary>
        /// Returns once the index is past the end, either after every scenario finished or when all
        /// were filtered out; handlers are attached before queueing so the scenario's events are
        /// caught.
        /// </summary>
        private void TryToStartNextScenario()
        {
            if (_scenariosList.Count <= _currentScenarioIndex)
            {
                return;
            }

            var currentScenario = _scenariosList[_currentScenarioIndex];
            currentScenario.Scenario.Finished += ScenarioOnFinished;
            currentScenario.Scenario.StepFinished += ScenarioOnStepFinished;

            _scenariosQueue.AddScenario(currentScenario);
        }

        private void ScenarioOnStepFinished(object sender, EventArgsGeneric<int> e)
        {
            var scenario = sender as IScenario;
            OnTutorialStep(new EventArgsGeneric<int, ScenarioId>(e.SomeObject, scenario.Id));
        }

        /// <summary>
        /// Detaching first keeps the finished scenario's later events from reaching this manager
        /// before the next scenario is queued.
        /// </summary>
        private void ScenarioOnFinished(object sender, System.EventArgs eventArgs)
        {
            var scenario = sender as IScenario;
            scenario.Finished -= ScenarioOnFinished;
            scenario.StepFinished -= ScenarioOnStepFinished;

            _currentScenarioIndex++;
            TryToStartNextScenario();
        }
    }
}
