/*
 * Builds a restoration celebration and registers it with shared services. The base class gets the
 * Restoration type, the interactive object's name, and a storage key made of that name plus the
 * restoration suffix. The constructor registers a tutorial with the tutorials aggregator and an
 * interactive restoration with the restorations aggregator. It also records tags for these, for
 * the background and for the event reminder in the celebration tag manager, all under this
 * celebration's type info. CreateStateManager pairs a restoration states factory with a progress
 * transitions provider, both built from the shared pool manager.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts;
using Assets.scripts.Common.RestorableInteractives;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Assets.scripts.Common.Tutorial;
using Common.RestorableInteractives;
using Match3;
using Match3Museum;

namespace Common.Celebrations
{
    public class ImprovedRestorationCelebration : BaseImprovedCelebration
    {
        private readonly IPoolManager _poolManager;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly ITutorialsAggregator _tutorialsAggregator;
        private readonly InteractiveObjectsNames _interactiveObjectsName;
        private readonly IRestorationsAggregator _restorationsAggregator;
        /// <summary>
        /// Null until CreateRestoration assigns it a Tag named by EventId. Both the StoryChain tag
        /// below and CreateStateManager read it.
        /// </summary>
        private Tag _restorationTag;

        public ImprovedRestorationCelebration(
            IPoolManager poolManager,
            ISaveManager saveManager,
            IGameInitializator gameInitializator,
            IComplexTimersStorage complexTimersStorage,
            ICelebrationTagManager celebrationTagManager,
            IResourcesConfig resourcesConfig,
            ITutorialsAggregator tutorialsAggregator,
            InteractiveObjectsNames interactiveObjectsName,
            IRestorationsAggregator restorationsAggregator)
            :
                base(CelebrationType.Restoration, interactiveObjectsName.ToString(), poolManager,
                    interactiveObjectsName + RestorationStorageSuffixes.Restoration, saveManager, gameInitializator,
                    complexTimersStorage, celebrationTagManager, resourcesConfig)
        {
            _poolManager = poolManager;
            _celebrationTagManager = celebrationTagManager;
            _tutorialsAggregator = tutorialsAggregator;
            _interactiveObjectsName = interactiveObjectsName;
            _restorationsAggregator = restorationsAggregator;
            // CreateRestoration has to run before the StoryChain tag is added, because that tag
            // reuses _restorationTag.
            CreateTutorial();
            CreateRestoration();

            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Background, new Tag("m3_background_restoration"));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.EventReminder, new Tag(EventReminders.RestorationEventReminder));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.StoryChain, _restorationTag);
        }

        protected override IStatesManager<CelebrationStates> CreateStateManager()
        {
            // The states factory is keyed by type info and EventId. The transitions provider also
            // takes _restorationTag, so state changes can follow the progress of this restoration.
            IStatesManager<CelebrationStates> stateManager = new StatesManager<CelebrationStates>(_poolManager.Create<RestorationStatesFactory>(CelebrationTypeInfo, EventId), Context,
                _poolManager.Create<RestorationProgressTransitionsProvider>(CelebrationTypeInfo, Context, _restorationTag));
            return stateManager;
        }

        private void CreateTutorial()
        {
            // For example, type Restoration with a subtype named Spring gives
            // "RESTORATION_SPRING_WINDOW". The result is passed to the window as its analytics
            // parameter.
            string analyticsValue = string.Format("{0}_{1}_window", CelebrationTypeInfo.CelebrationType, CelebrationTypeInfo.CelebrationSubType).ToUpper();

            var showWindowCommand = _poolManager.Create<ShowWindowScenarioCommand>(LogicAtomWindow.POSEIDON_RESTORATION_WINDOW,
                new System.Collections.Generic.Dictionary<TypeOfParam, object> { { TypeOfParam.AnalyticsType, analyticsValue } }, true);
            // Runs the flowchart block named EventId followed by "Tutorial_Intro".
            var blockScenarioCommand = _poolManager.Create<PlayBlockInFlowchartScenarioCommand>(EventId + "Tutorial_Intro");
            // The composite scenario holds the window command first and the flowchart block
            // second, under the id EventId + "_tutorial".
            IScenario tutorialScenario =
                _poolManager.Create<TutorialCompositeScenario>(new ScenarioId(EventId + "_tutorial"),
                    new System.Collections.Generic.List<IScenarioCommand> { showWindowCommand, blockScenarioCommand });

            // The tutorial is wrapped with three popup conditions: HUD is the top window, no level
            // is loading, and the narrative is in its Story state.
            ExtendedScenario tutorialExtendScenario = new ExtendedScenario(tutorialScenario,
                new MultiplePopupCondition(new System.Collections.Generic.List<IScenarioCondition>
                {
                    _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                    _poolManager.Create<NoLoadingLevelCondition>(),
                    _poolManager.Create<NarrativeStateCondition>(NarrativeStateTypes.Story)
                }));

            // Both this tag and the next one produce the same text, EventId +
            // "_celebration_tutorial". One is registered as the Tutorial tag, and the other is
            // given to the TutorialDescription.
            Tag tutorialCompleteTag = new Tag(EventId + "_celebration_tutorial");
            Tag tutorialRestorationTag = new Tag(string.Format("{0}_celebration_tutorial", EventId));
            TutorialDescription tutorial = new TutorialDescription(tutorialRestorationTag, TutorialTypes.Simple, new System.Collections.Generic.List<IExtendedScenario> { tutorialExtendScenario }, CelebrationTypeInfo.FullName);

            // The tutorial is registered under this celebration's full name and typed as Simple.
            _tutorialsAggregator.AddTutorial(tutorial);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Tutorial, tutorialCompleteTag);
        }

        private void CreateRestoration()
        {
            _restorationTag = new Tag(EventId);
            // Progress and completed-level counts are kept under two storage keys, each EventId
            // plus its own suffix.
            IRestorationCounter counter = _poolManager.Create<Assets.External.Match3.scripts._impl.CelebrationsManager.RestorationCounter>(EventId + RestorationCounterStorageSuffixes.CurrentProgress,
                EventId + RestorationCounterStorageSuffixes.LevelsCompleted);
            // The restoration ties the tag, type info, interactive object and counter together,
            // and the aggregator then tracks it.
            InteractiveRestoration restoration = new InteractiveRestoration(_restorationTag, CelebrationTypeInfo, _interactiveObjectsName, counter);
            _restorationsAggregator.AddInteractiveRestoration(restoration);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.InteractiveRestoration, _restorationTag);
            // The interactive object's enum name is stored as a tag, so other code can find which
            // object this restoration belongs to.
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.InteractiveName, new Tag(_interactiveObjectsName.ToString()));
        }
    }
}
