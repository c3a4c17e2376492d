/*
 * Runs the gallery tutorial as a chain of three scripted scenarios. The chain is rebuilt whenever
 * the game state is about to be overwritten, and it starts once the gallery is unlocked. The four
 * subscriptions made in the constructor all lead to one gate, CheckStartTutorial. That gate needs
 * the gallery unlocked, no state overwrite running, no sync running and a once-per-load latch that
 * is still clear. When the gate opens, scenarios already recorded as finished are dropped and the
 * first remaining one is queued. Each Finished handler then advances an index and queues the next,
 * while step completions are relayed outward through the TutorialStep event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Leaderboards;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Tutorial;
using Assets.scripts.Common.UnlockableContent;
using Assets.scripts.Common.States.Narrative;
using Common;
using UnityEngine;
using NarrativeStateCondition = Assets.scripts.Common.Scenarios.Global.Conditions.NarrativeStateCondition;

namespace Match3Museum
{
    /// <summary>
    /// Apart from the constructor, the only public member is the TutorialStep event, so all work is
    /// driven by the handlers subscribed in the constructor.
    /// </summary>
    public class GalleryTutorialManager : IGalleryTutorialManager, ITransactionHolder
    {
        private readonly IUnlockableContentManager _unlockableContentManager;
        private readonly IPoolManager _poolManager;
        private readonly IGalleryObjectivesConfig _galleryObjectivesConfig;
        private readonly IScenariosQueue _scenariosQueue;
        private readonly ILeaderboardsController _leaderboardsController;
        private readonly IFinishedTutorialsManager _finishedTutorialsManager;
        
        private readonly IGameInitializator _gameInitializator;
        private readonly ISyncState _syncState;

        /// <summary>
        /// Scenarios in the order they run. CreateTutorial fills it, and it is pruned of finished
        /// scenarios when the gate opens, so an index here is a position in the pruned list, not a
        /// fixed scenario number.
        /// </summary>
        private List<ExtendedScenario> _scenariosList = new List<ExtendedScenario>();

        /// <summary>
        /// Once-per-load latch. It is set when the gate opens so that later unlock or sync events
        /// do not queue the tutorial again, and only HandleBeforeLoad clears it.
        /// </summary>
        private bool _isUnlocked;
        /// <summary>
        /// True between the before-overwrite and after-overwrite events; while it is set, the gate
        /// stays closed during the state overwrite.
        /// </summary>
        private bool _isLoadingInProgress;

        /// <summary>
        /// Position in _scenariosList of the scenario queued most recently. It is reset to 0 on
        /// rebuild and advanced by one for each finished scenario; once it equals the list count,
        /// nothing more is queued.
        /// </summary>
        private int _currentScenarioIndex;

        public GalleryTutorialManager(IUnlockableContentManager unlockableContentManager, IPoolManager poolManager, IGalleryObjectivesConfig galleryObjectivesConfig, IScenariosQueue scenariosQueue, ILeaderboardsController leaderboardsController, IFinishedTutorialsManager finishedTutorialsManager, IGameInitializator gameInitializator, ISyncState syncState)
        {
            _unlockableContentManager = unlockableContentManager;
            _poolManager = poolManager;
            _galleryObjectivesConfig = galleryObjectivesConfig;
            _scenariosQueue = scenariosQueue;
            _leaderboardsController = leaderboardsController;
            _finishedTutorialsManager = finishedTutorialsManager;

            _gameInitializator = gameInitializator;
            _syncState = syncState;

            // These handlers are the only callers of CheckStartTutorial and CreateTutorial. Until
            // the first BeforeOverwriteGameState the list is empty, so an early gate opening
            // queues nothing, yet it still sets the latch until that overwrite clears it.
            _unlockableContentManager.UnlockStateChanged += UnlockableContentManagerOnUnlockStateChanged;
            _gameInitializator.BeforeOverwriteGameState += HandleBeforeLoad;
            _gameInitializator.AfterOverwriteGameState += HandleAfterLoad;
            _syncState.SyncStateChanged += SyncStateOnSyncStateChanged;
        }

        /// <summary>
        /// Raised for each step finished by a queued scenario. The int is the step index the
        /// scenario reports, and the ScenarioId tells which of the three scenarios the step belongs
        /// to.
        /// </summary>
        public event EventHandler<EventArgsGeneric<int, ScenarioId>> TutorialStep;

        private void SyncStateOnSyncStateChanged(object sender, EventArgsGeneric<bool> eventArgsGeneric)
        {
            // The event argument is ignored and InProgress is read directly, so only the end of a
            // sync retries the gate, which refuses to run while a sync is in progress anyway.
            if (!_syncState.InProgress)
            {
                CheckStartTutorial();
            }
        }

        private void HandleAfterLoad(object sender, EventArgsGeneric<bool> e)
        {
            // The flag must be cleared before the check; otherwise the gate would still see a load
            // in progress and would stay shut until some other event retried it.
            _isLoadingInProgress = false;
            CheckStartTutorial();
        }

        private void HandleBeforeLoad(object sender, EventArgsGeneric<bool, IPendingOperationsContainer> e)
        {
            // Setting the loading flag keeps the gate closed while the list is rebuilt. Clearing
            // the latch lets the gate open once more after this load, so the fresh scenarios are
            // checked against the newly loaded finished record.
            _isLoadingInProgress = true;
            _isUnlocked = false;
            CreateTutorial();
        }

        private void CheckStartTutorial()
        {
            // Shared by all four triggers, this body runs at most once per load because it sets
            // the latch before doing anything else.
            if (_unlockableContentManager.IsUnlocked(UnlockableContentTypes.Gallery) && !_isUnlocked && !_isLoadingInProgress && !_syncState.InProgress)
            {
                _isUnlocked = true;

                // Pruning runs here, after the overwrite has completed, rather than in
                // CreateTutorial, which runs before it. Example: with the first scenario finished,
                // the three-entry list shrinks to two, and index 0, still 0 from the rebuild, now
                // picks the second scenario.
                _scenariosList.RemoveAll(t => _finishedTutorialsManager.IsFinished(t.Scenario.Id));

                StartNextScenarioIfCan();
            }
        }


        private void UnlockableContentManagerOnUnlockStateChanged(object sender, EventArgs eventArgs)
        {
            // Any unlock change retries the gate; the gate itself checks that the gallery
            // specifically is unlocked.
            CheckStartTutorial();
        }

        private void CreateTutorial()
        {
            // The clear and the index reset go together so the index stays valid for the new list.
            // The three builders append in sequence, which fixes the order in which the scenarios
            // run.
            _scenariosList.Clear();
            _currentScenarioIndex = 0;

            CreateFirstScenario();
            CreateSecondScenario();
            CreateThirdScenario();
        }

        /// <summary>
        /// Builds the introductory scenario: the welcome window, a pointer at the HUD gallery
        /// button, a GalleryLives currency command with amount 5, the first dialogue block, the
        /// Wood special reward for the match-3 window, and a pointer at the gallery match-3 start
        /// button.
        /// </summary>
        private void CreateFirstScenario()
        {
            var showWelcomeWindowCommand = _poolManager.Create<ShowWindowScenarioCommand>(LogicAtomWindow.GALLERY_WELCOME, new Dictionary<TypeOfParam, object>(), true);

            // Both pointers in this scenario share one layout: arrow offset up-left, angle 225, a
            // 40 by 40 highlight area and the GalleryEventTutorial prefab. They differ only in
            // panel x position (300 here, 0 later) and in the HUD button they enable.
            var highlightViewButtonCommand = _poolManager.Create<PrePointOnUIElementScenarioCommand>(new TutorialStepData
            {
                useArrow = true,
                stepText = "gallery_step1",
                isCloseWindowByTap = false,
                arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                tutorPanelPos = new Vector3(300f, -430f, 0f),
                areaScale = new Vector3(40, 40),
                EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_GALLERY_BUTTON),
                angle = 225,
                PrefabOverride = "GalleryEventTutorial"
            }, LogicAtomWindow.HUD, EventSources.HUD_OPEN_GALLERY_BUTTON, new List<EventSources>(), 0);

            var showLivesCommand = _poolManager.Create<SetMoneyScenarioCommand>(CurrencyItemType.GalleryLives, 5, "gallery_reward");

            var showFirstDialogCommand = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("gallery_FirstDialog");

            var setMatch3WindowTypeCommand = _poolManager.Create<SetGallerySpecialRewardScenarioCommand>(GalleryM3ChestTypes.Wood);

            var tutorialIconCommand = _poolManager.Create<PointOnUIElementScenarioCommand>(new TutorialStepData
            {
                useArrow = true,
                stepText = "gallery_step2",
                isCloseWindowByTap = false,
                arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                tutorPanelPos = new Vector3(0f, -430f, 0f),
                areaScale = new Vector3(40, 40),
                EnabledButton = new TutorialButtonInfo(EventSources.HUD_START_MATCH3_GALLERY),
                angle = 225,
                PrefabOverride = "GalleryEventTutorial"
            }, LogicAtomWindow.HUD, EventSources.HUD_START_MATCH3_GALLERY, new List<EventSources>(), 0);

            // Commands are passed in the order listed. The scenario id is the key handed to
            // IsFinished in CheckStartTutorial and is sent with every TutorialStep event from this
            // scenario.
            var firstScenario = _poolManager.Create<TutorialCompositeScenario>(
                            new ScenarioId("first_gallery_scenario"),
                            new List<IScenarioCommand>()
                            {
                                showWelcomeWindowCommand,
                                highlightViewButtonCommand,
                                showLivesCommand,
                                showFirstDialogCommand,
                                setMatch3WindowTypeCommand,
                                tutorialIconCommand
                            }
                );

            // Wrapped with six conditions covering app loading, the HUD window, level loading,
            // camera idleness, scenario lockers and celebrations; the scenarios queue receives
            // them together with the scenario.
            _scenariosList.Add(
                              new ExtendedScenario(
                                  firstScenario,
                                  new MultiplePopupCondition(new List<IScenarioCondition>()
                                                      {
                                                      _poolManager.Create<AppLoadingFinishedCondition>(),
                                                      _poolManager.Create<AfterTopWindowCondition>(LogicAtomWindow.HUD),
                                                      _poolManager.Create<NoLoadingLevelCondition>(),
                                                      _poolManager.Create<CameraIdleCondition>(),
                                                      _poolManager.Create<NoScenariosLockersCondition>(),
                                                      _poolManager.Create<NoCelebrationsInEndingStateCondition>()
                                                      })
                                  )
                          );
        }

        /// <summary>
        /// Builds the leaderboard and objective scenario. Its first four commands are conditional
        /// steps whose checks read the player's or window state at the moment they are evaluated,
        /// so they depend on where the earlier steps left the UI.
        /// </summary>
        private void CreateSecondScenario()
        {
            var conditionalScenarioCommand = _poolManager.Create<ConditionalScenarioCommand>(
                                                                                             new FuncOneTimeCondition(() =>
                                                                                             {
                                                                                                 // True only while the player has not joined the
                                                                                                 // leaderboard keyed "leaderboard"; the wrapped
                                                                                                 // pointer at the HUD leaderboard button is bound to
                                                                                                 // this result.
                                                                                                 return !_leaderboardsController.IsJoined("leaderboard");
                                                                                             }),
                                                                                             _poolManager.Create<PointOnUIElementScenarioCommand>(
                                                                                                new TutorialStepData
                                                                                                {
                                                                                                    useArrow = true,
                                                                                                    stepText = "gallery_step3",
                                                                                                    isCloseWindowByTap = false,
                                                                                                    arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                                                                                                    tutorPanelPos = new Vector3(0f, -430f, 0f),
                                                                                                    areaScale = new Vector3(40, 40),
                                                                                                    EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_LEADERBOARD),
                                                                                                    angle = 225,
                                                                                                    PrefabOverride = "GalleryEventTutorial"
                                                                                                }, 
                                                                                                LogicAtomWindow.HUD,
                                                                                                EventSources.HUD_OPEN_LEADERBOARD,
                                                                                                new List<EventSources>(),
                                                                                                0
                                                                                             )
                                                                                         );

            var leaderboardDescOrEmptyCommand = _poolManager.Create<ConditionalScenarioCommand>(
                                                                            new FuncOneTimeCondition(
                                                                                () => 
                                                                                {
                                                                                    // Each evaluation takes a new TopWindowCondition
                                                                                    // from the pool, starts it listening and reads
                                                                                    // CanExecute straight away, so the answer reflects
                                                                                    // the window stack at that instant. Here it tests
                                                                                    // the leaderboard-name window and pairs it with
                                                                                    // waiting for that same window to close.
                                                                                    var emptyWindowCondition = _poolManager.Create<TopWindowCondition>((object)LogicAtomWindow.GALLERY_LEADERBOARD_NAME);
                                                                                    emptyWindowCondition.StartListen();
                                                                                    return emptyWindowCondition.CanExecute;
                                                                                }),
                                                                            _poolManager.Create<WaitWindowIsClosedScenarioCommand>((object)LogicAtomWindow.GALLERY_LEADERBOARD_NAME)
                                                                            );
            var supportChallengeOrEmptyCommand = _poolManager.Create<ConditionalScenarioCommand>(
                                                                            new FuncOneTimeCondition(
                                                                                () => 
                                                                                {
                                                                                    // Tests whether the gallery leaderboard window is on
                                                                                    // top, and pairs that with a pointer at the window's
                                                                                    // info button. The pointer's panel sits at the
                                                                                    // origin, and it is passed
                                                                                    // IsCloseWhenAnyWindowClosed set to true.
                                                                                    var emptyWindowCondition = _poolManager.Create<TopWindowCondition>((object)LogicAtomWindow.GALLERY_LEADERBOARD);
                                                                                    emptyWindowCondition.StartListen();
                                                                                    return emptyWindowCondition.CanExecute;
                                                                                }),
                                                                            _poolManager.Create<PointOnUIElementScenarioCommand>(
                                                                                new TutorialStepData
                                                                                {
                                                                                    useArrow = true,
                                                                                    stepText = "gallery_step4",
                                                                                    isCloseWindowByTap = false,
                                                                                    arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                                                                                    tutorPanelPos = new Vector3(0f, 0f, 0f),
                                                                                    areaScale = new Vector3(40, 40),
                                                                                    EnabledButton = new TutorialButtonInfo(EventSources.WND_GALLERY_LEADERBOARD_INFO),
                                                                                    angle = 225,
                                                                                    PrefabOverride = "GalleryEventTutorial"
                                                                                }, 
                                                                                LogicAtomWindow.GALLERY_LEADERBOARD,
                                                                                EventSources.WND_GALLERY_LEADERBOARD_INFO,
                                                                                new List<EventSources>(),
                                                                                0,
                                                                                new Dictionary<TypeOfParam, object>() {{ TypeOfParam.IsCloseWhenAnyWindowClosed, true }}
                                                                                )
                                                                            );
            var leaderboardInfoCommand = _poolManager.Create<ConditionalScenarioCommand>(
                                                            new FuncOneTimeCondition(
                                                                () => 
                                                                {
                                                                    // The check looks for the leaderboard info window on
                                                                    // top, while the wrapped command waits for the
                                                                    // gallery leaderboard window to close; the two
                                                                    // window ids differ, so editing one leaves the other
                                                                    // unchanged.
                                                                    var topWindowCondition = _poolManager.Create<TopWindowCondition>((object)LogicAtomWindow.GALLERY_LEADERBOARD_INFO);
                                                                    topWindowCondition.StartListen();
                                                                    return topWindowCondition.CanExecute;
                                                                }),
                                                            _poolManager.Create<WaitWindowIsClosedScenarioCommand>((object)LogicAtomWindow.GALLERY_LEADERBOARD)
                                                            );
            var showSecondDialogCommand = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("gallery_SecondDialog");

            // The only pointer here with a mirrored arrow: offset x is 0.5 and angle is -225,
            // instead of -0.5 and 225. It enables the HUD objective button.
            var highlightStoryChapterCommand = _poolManager.Create<PointOnUIElementScenarioCommand>(
                                                                                                new TutorialStepData
                                                                                                {
                                                                                                    useArrow = true,
                                                                                                    stepText = "gallery_step5",
                                                                                                    isCloseWindowByTap = false,
                                                                                                    arrowOffset = new Vector3(0.5f, 0.5f, 0f),
                                                                                                    tutorPanelPos = new Vector3(0f, -430f, 0f),
                                                                                                    areaScale = new Vector3(40, 40),
                                                                                                    EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_OBJECTIVE),
                                                                                                    angle = -225,
                                                                                                    PrefabOverride = "GalleryEventTutorial"
                                                                                                }, 
                                                                                                LogicAtomWindow.HUD,
                                                                                                EventSources.HUD_OPEN_OBJECTIVE,
                                                                                                new List<EventSources>(),
                                                                                                0
                                                                                             );
            // Targets OBJECTIVE_WINDOW rather than the HUD and enables its do-task button, and it
            // sits right after the objective button step in the list.
            var highlightRuleCommand = _poolManager.Create<PointOnUIElementScenarioCommand>(
                                                                                        new TutorialStepData
                                                                                        {
                                                                                            useArrow = true,
                                                                                            stepText = "gallery_step6",
                                                                                            isCloseWindowByTap = false,
                                                                                            arrowOffset = new Vector3(-0.5f, 0.5f, 0f),
                                                                                            tutorPanelPos = new Vector3(0f, -430f, 0f),
                                                                                            areaScale = new Vector3(40, 40),
                                                                                            EnabledButton = new TutorialButtonInfo(EventSources.OBJECTIVE_WND_DOTASK),
                                                                                            angle = 225,
                                                                                            PrefabOverride = "GalleryEventTutorial"
                                                                                        }, 
                                                                                        LogicAtomWindow.OBJECTIVE_WINDOW,
                                                                                        EventSources.OBJECTIVE_WND_DOTASK,
                                                                                        new List<EventSources>(),
                                                                                        0
                                                                                        );
            var showThirdDialogCommand = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>("gallery_ThirdDialog");

            // Eight commands in the order listed, tagged CanDoObjective. The tag is only declared
            // here; what it changes is up to the scenario system.
            var secondScenario = _poolManager.Create<TutorialCompositeScenario>(
                                            new ScenarioId("second_gallery_scenario"),
                                            new List<IScenarioCommand>()
                                            {
                                                conditionalScenarioCommand,
                                                leaderboardDescOrEmptyCommand,
                                                supportChallengeOrEmptyCommand,
                                                leaderboardInfoCommand,
                                                showSecondDialogCommand,
                                                highlightStoryChapterCommand,
                                                highlightRuleCommand,
                                                showThirdDialogCommand
                                            },
                                            new List<ScenarioHashtag>()
                                            {
                                                ScenarioHashtag.CanDoObjective
                                            }
                        );

            // Gated on the gallery narrative state, no level loading, an idle camera, at least one
            // Dye (a pack made of one Dye item) and the HUD being the top window.
            _scenariosList.Add(
                              new ExtendedScenario(
                                  secondScenario,
                                  new MultiplePopupCondition(new List<IScenarioCondition>()
                                                                              {
                                                                              _poolManager.Create<NarrativeStateCondition>(NarrativeStateTypes.Gallery),
                                                                              _poolManager.Create<NoLoadingLevelCondition>(),
                                                                              _poolManager.Create<CameraIdleCondition>(),
                                                                              _poolManager.Create<EnoughCurrencyCondition>(CurrencyPack.FromItem(CurrencyItemType.Dye,1)),
                                                                              _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD)
                                                                              })
                                  )
                          );
        }

        /// <summary>
        /// Builds the final hint about scrolling between floors, held back until the last objective
        /// of floor 0 is completed.
        /// </summary>
        private void CreateThirdScenario()
        {
            var tasksIds = _galleryObjectivesConfig.GetTasksIdsForFloor(0);
            // Takes the last id in the order returned for floor 0. If the floor has no tasks,
            // LastOrDefault yields the element type's default value, and that is what the
            // completion condition receives.
            var lastTaskId = tasksIds.LastOrDefault();

            // Unlike the other steps, this one shows no arrow and no highlight area (zero scale),
            // closes on tap and uses the GalleryScrollTutorial prefab; HUD_OPEN_STORY_BUTTON is
            // still passed as the event source argument.
            var showScrollingCommand = _poolManager.Create<PointOnUIElementScenarioCommand>(new TutorialStepData
            {
                useArrow = false,
                stepText = "gallery_tutorial_scroll_between_floors_description",
                isCloseWindowByTap = true,
                areaScale = Vector3.zero,
                tutorPanelPos = new Vector3(0f, -260f, 0f),
                PrefabOverride = "GalleryScrollTutorial"
            }, LogicAtomWindow.HUD, EventSources.HUD_OPEN_STORY_BUTTON, new List<EventSources>(), 0);

            // A single-command composite whose id is checked against the finished record like the
            // other two.
            var thirdScenario = _poolManager.Create<TutorialCompositeScenario>(
                                                                       new ScenarioId("third_gallery_scenario"),
                                                                       new List<IScenarioCommand>()
                                                                       {
                                                                           showScrollingCommand
                                                                       }
                                                   );

            // Gated on the HUD being on top, the gallery narrative state, no level loading and
            // completion of lastTaskId.
            _scenariosList.Add(
                new ExtendedScenario(
                        thirdScenario,
                        new MultiplePopupCondition(new List<IScenarioCondition>()
                                                                    {
                                                                    _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                                                                    _poolManager.Create<NarrativeStateCondition>(NarrativeStateTypes.Gallery),
                                                                    _poolManager.Create<NoLoadingLevelCondition>(),
                                                                    _poolManager.Create<ObjectiveCompletedCondition>(lastTaskId)
                                                                    })
                       )
                );
        }

        private void StartNextScenarioIfCan()
        {
            // Once the index reaches the count, including a list that pruning left empty, nothing
            // is queued and the chain ends.
            if (_scenariosList.Count > _currentScenarioIndex)
            {
                var scenario = _scenariosList[_currentScenarioIndex];

                // The handlers are attached before the scenario is queued, so no Finished or
                // StepFinished raised once it is queued can be missed.
                scenario.Scenario.Finished += ScenarioOnFinished;
                scenario.Scenario.StepFinished += ScenarioOnStepFinished;

                // The whole ExtendedScenario, conditions included, goes to the queue; this class
                // never evaluates those conditions itself.
                _scenariosQueue.AddScenario(scenario);
            }
        }

        private void ScenarioOnStepFinished(object sender, EventArgsGeneric<int> e)
        {
            // The sender is taken as the scenario that raised the step. Its step index in
            // e.SomeObject is forwarded unchanged together with the scenario id.
            var scenario = sender as IScenario;
            OnTutorialStep(new EventArgsGeneric<int, ScenarioId>(e.SomeObject, scenario.Id));
        }

        protected virtual void OnTutorialStep(EventArgsGeneric<int, ScenarioId> e)
        {
            // Copying the delegate to a local before the null check means a subscriber removed
            // between the check and the call cannot turn the call into a null invocation.
            var handler = TutorialStep;
            if (handler != null) handler(this, e);
        }

        private void ScenarioOnFinished(object sender, EventArgs eventArgs)
        {
            var scenario = sender as IScenario;

            // Both handlers are detached first, so a repeated Finished from this scenario cannot
            // advance the index a second time, and its later step events are no longer relayed.
            scenario.Finished -= ScenarioOnFinished;
            scenario.StepFinished -= ScenarioOnStepFinished;

            // Advancing and then starting chains the scenarios: finishing index 0 queues index 1,
            // and finishing the last one moves the index to the count, where the bounds check ends
            // the chain.
            _currentScenarioIndex++;

            StartNextScenarioIfCan();
        }
    }
}
