/*
 * Runs chapter restarts for a story flowchart. It first rates every configured restart entry by
 * where the flowchart's initialization blocks stand relative to it. Then, for each story chain
 * whose current block matches an entry, it refunds and resets finished objectives, resets current
 * ones, removes characters and resets interactives. After that it moves the chain's start block to
 * the entry's target. Finally it queues each entry's popups through the scenario queue and records
 * which ones were shown. That record is loaded from and saved to the data repository through the
 * two events subscribed in the constructor.
 */
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Conditions.ConfigConditions;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Fungus;
using JetBrains.Annotations;
using Match3Museum;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts._ipml.Flowchart.TransitionGraph;

namespace Common
{
    public class RestartProgressManager : IRestartProgressManager
    {
        private readonly IRestartProgressConfig _restartProgressConfig;
        private readonly IFlowchart _flowchart;
        private readonly IPlayerWallet _playerWallet;
        private readonly IProgressConfig _progressConfig;
        private readonly ICharactersManager _charactersManager;
        private readonly IInteractiveObjectsController _interactiveObjectsController;
        private readonly IInteractiveObjectManager _interactiveObjectManager;
        private readonly IObjectivesManager _objectivesManager;
        private readonly IFlowchartCharactersFixManager _charactersFixer;
        private readonly IPoolManager _poolManager;
        private readonly ISaveManager _saveManager;
        private readonly IScenarioConditionsFactory _scenarioConditionsFactory;
        private readonly IScenariosQueue _scenariosQueue;
        private readonly IFlowchartTransitionGraphConfig _flowchartGraph;
        private readonly IFlowchartCommandsConfig _flowchartCommandsConfig;

        /// <summary>
        /// One status per restart entry. It is rebuilt on each CheckProgressForNeededRestart call
        /// and read by ShowPopups.
        /// </summary>
        private readonly Dictionary<RestartChapterData, RestartStatus> _restartStatuses = new Dictionary<RestartChapterData, RestartStatus>();
        /// <summary>
        /// Records of popups already shown, looked up by chain, chapter and window. The whole list
        /// is replaced when game state loads from the repository.
        /// </summary>
        private List<RestartPopupShownInfo> _shownPopups = new List<RestartPopupShownInfo>();

        public RestartProgressManager([NotNull] IRestartProgressConfig restartProgressConfig, [NotNull] IFlowchart flowchart,
            [NotNull] IPlayerWallet playerWallet, [NotNull] IProgressConfig progressConfig,
            [NotNull] ICharactersManager charactersManager, [NotNull] IInteractiveObjectsController interactiveObjectsController, [NotNull] IObjectivesManager objectivesManager,
            [NotNull] IFlowchartCharactersFixManager charactersFixer, [NotNull] IInteractiveObjectManager interactiveObjectManager, [NotNull] IPoolManager poolManager,
            [NotNull] ISaveManager saveManager, [NotNull] IGameInitializator gameInitializator, [NotNull] IScenarioConditionsFactory scenarioConditionsFactory,
            [NotNull] IScenariosQueue scenariosQueue, [NotNull] IFlowchartTransitionGraphConfig flowchartGraph, [NotNull] IFlowchartCommandsConfig flowchartCommandsConfig)
        {
            _restartProgressConfig = restartProgressConfig;
            _flowchart = flowchart;
            _playerWallet = playerWallet;
            _progressConfig = progressConfig;
            _charactersManager = charactersManager;
            _interactiveObjectsController = interactiveObjectsController;
            _objectivesManager = objectivesManager;
            _charactersFixer = charactersFixer;
            _interactiveObjectManager = interactiveObjectManager;
            _poolManager = poolManager;
            _saveManager = saveManager;
            _scenarioConditionsFactory = scenarioConditionsFactory;
            _scenariosQueue = scenariosQueue;
            _flowchartGraph = flowchartGraph;
            _flowchartCommandsConfig = flowchartCommandsConfig;

            gameInitializator.UpdateGameStateFromRepository += DoWhenUpdateGameState;
            _saveManager.BeforeSavingToRepository += DoBeforeSaving;
        }

        /// <summary>
        /// Walks every StoryChainType in enum order. The block list is copied to an array before
        /// the loop body resets and sets initialization blocks.
        /// </summary>
        private void CheckProgressForRestartInternal()
        {
            // Shared by every chain and every matched block in this pass, so an objective already
            // refunded is not refunded a second time.
            var finishedNotPlayedLevels = new List<string>();
            var interactivesWasReset = false;
            foreach (StoryChainType storyChainType in Enum.GetValues(typeof(StoryChainType)))
            {
                var initializationBlocks = _flowchart.GetInitializationBlocksInfo(storyChainType);
                foreach (var init in initializationBlocks.ToArray())
                {
                    var restartData = _restartProgressConfig.FindDataForBlock(init.BlockName, init.Index);

                    if (restartData == null)
                    {
                        continue;
                    }

                    // Only a FullReset entry sets this flag. After one, later matches skip the
                    // objective, character and interactive resets and only move their block.
                    // InteractivesFullReset resets the same objects but leaves the flag unset.
                    if (!interactivesWasReset)
                    {
                        ResetAlreadyDoneObjectives(storyChainType, restartData, ref finishedNotPlayedLevels);
                        ResetCurrentObjectives(storyChainType);
                        _charactersManager.RemoveAll();
                        if (restartData.FullReset)
                        {
                            _interactiveObjectsController.ResetAll();
                            _interactiveObjectManager.ResetAll();
                            interactivesWasReset = true;
                        }
                        else if (restartData.InteractivesFullReset)
                        {
                            _interactiveObjectsController.ResetAll();
                            _interactiveObjectManager.ResetAll();
                        }
                        else
                        {
                            _interactiveObjectsController.ResetInteractives(restartData.ResetInteractives);
                            _interactiveObjectManager.ResetInteractives(restartData.ResetInteractives);
                        }
                    }

                    // The matched block stops being a start point, and the entry's TargetBlockName
                    // becomes one.
                    _flowchart.ResetInitializationBlock(init.BlockName);
                    _flowchart.SetInitializationBlock(restartData.TargetBlockName);
                }
            }
        }

        /// <summary>
        /// Statuses are computed before CheckProgressForRestartInternal moves any initialization
        /// block. This means entries matched in this call still report ReadyToRestart when their
        /// popups are chosen.
        /// </summary>
        public void CheckProgressForNeededRestart()
        {
            CheckRestartStatuses();
            if (_restartStatuses.Any(s => s.Value == RestartStatus.RestartWasBefore))
            {
                // Runs when at least one entry reports that its restart point lies behind the
                // current flowchart position.
                _charactersFixer.SpawnAbsentCharacters();
            }

            CheckProgressForRestartInternal();

            ShowPopups();
        }

        /// <summary>
        /// Resets current objectives whose level info belongs to the given chain. Objectives with
        /// no level info are left alone.
        /// </summary>
        private void ResetCurrentObjectives(StoryChainType chainType)
        {
            var currentObjectives = _objectivesManager.GetCurrentObjectives();
            foreach (var objective in currentObjectives)
            {
                var levelProgressInfo = _progressConfig.GetLevelProgressInfo(objective.ObjectiveType);
                if (levelProgressInfo != null && levelProgressInfo.ChainType == chainType)
                {
                    _objectivesManager.ResetObjective(objective.ObjectiveType);
                }
            }
        }

        /// <summary>
        /// Finds the highest GlobalNumber among finished objectives of this chain, then refunds
        /// every stage price and resets each level up to it.
        /// </summary>
        private void ResetAlreadyDoneObjectives(StoryChainType chainType, RestartChapterData restartData, ref List<string> handledObjectives)
        {
            var levelsInfo = _progressConfig.GetAllQuests()
                .Where(l => l.ChainType == chainType)
                .OrderBy(l => l.GlobalNumber)
                .ToArray();

            var finishedObjectives = _objectivesManager.GetFinishedObjectives();

            // Stays 0 when none of the finished objectives belongs to this chain, so the loop
            // below does nothing.
            var lastFinishedLevelGlobalNumber = 0;
            foreach (var objectiveType in finishedObjectives)
            {
                var levelProgress = levelsInfo.FirstOrDefault(l => l.ObjectiveType == objectiveType);
                if (levelProgress != null && levelProgress.GlobalNumber > lastFinishedLevelGlobalNumber)
                {
                    lastFinishedLevelGlobalNumber = levelProgress.GlobalNumber;
                }
            }

            // The bound compares an array index with a GlobalNumber. With levels numbered 1 to 5
            // and the highest finished being 3, indexes 0 to 2 (levels 1 to 3) are handled.
            for (var i = 0; i < lastFinishedLevelGlobalNumber && i < levelsInfo.Length; i++)
            {
                if (handledObjectives.Contains(levelsInfo[i].ObjectiveType)) continue;

                foreach (var stage in levelsInfo[i].Stages)
                {
                    // Every stage's price goes back to the wallet, in stars or in coins as its start
                    // currency says, tagged with the chapter number for tracking.
                    var coins = stage.RewardToStart != null && stage.RewardToStart.CurrencyType == CurrencyItemType.Coins ? stage._amountStartForComplete : 0;
                    // A stage priced 50 with coins as its start currency adds FromStarsAndMoney(0,
                    // 50). A null RewardToStart or another currency gives (50, 0).
                    _playerWallet.Add(CurrencyItemsHelper.FromStarsAndMoney(stage._amountStartForComplete - coins, coins), new CurrencyDiffMetaData("restart_chapter_" + restartData.ChapterNumber));
                }

                _objectivesManager.ResetObjective(levelsInfo[i].ObjectiveType);
                handledObjectives.Add(levelsInfo[i].ObjectiveType);
            }
        }

        private void CheckRestartStatuses()
        {
            // Clearing drops entries no longer returned by the config.
            _restartStatuses.Clear();
            foreach (var restartInfo in _restartProgressConfig.GetAllData())
            {
                _restartStatuses[restartInfo] = GetRestartStatusForRestartInfo(restartInfo);
            }
        }

        /// <summary>
        /// Returns ReadyToRestart when a current initialization block of the entry's chain matches
        /// it. Otherwise it walks backward from each block, one command index at a time. Example:
        /// starting at index 2, it checks 2, 1 and 0, then moves to a predecessor with 4 commands
        /// and checks from 3 down. Any match gives RestartWasBefore, and an exhausted walk gives
        /// RestartWillBeLater.
        /// </summary>
        private RestartStatus GetRestartStatusForRestartInfo([NotNull] RestartChapterData restartInfo)
        {
            var initializationBlocks = _flowchart.GetInitializationBlocksInfo(restartInfo.ChainType).ToArray();
            if (initializationBlocks.Any(block => restartInfo.IsBlockFitForRestart(block.BlockName, block.Index)))
            {
                return RestartStatus.ReadyToRestart;
            }

            foreach (var curInitializationBlock in initializationBlocks)
            {
                var currentBlockName = curInitializationBlock.BlockName;
                var currentBlockIndex = curInitializationBlock.Index;
                while (currentBlockName != null)
                {
                    while (currentBlockIndex >= 0)
                    {
                        if (restartInfo.IsBlockFitForRestart(currentBlockName, currentBlockIndex))
                        {
                            return RestartStatus.RestartWasBefore;
                        }

                        currentBlockIndex--;
                        if (currentBlockIndex < 0)
                        {
                            // A null from GetPrevNodes counts as having no predecessors, which
                            // ends the walk.
                            var prevBlockNodes = (_flowchartGraph.GetPrevNodes(currentBlockName) ?? new FlowchartNode[0])
                                .Select(b => _flowchartCommandsConfig.GetBlockByName(b.Block)).ToArray();
                            if (prevBlockNodes.Length == 0)
                            {
                                currentBlockName = null;
                                currentBlockIndex = -1;
                            }
                            else
                            {
                                // Takes the predecessor with the smallest ChapterNumber. One with
                                // zero commands yields index -1, which also ends the walk.
                                var lastBlockNode = prevBlockNodes.OrderBy(b => b.ChapterNumber).First();
                                currentBlockName = lastBlockNode.BlockName;
                                currentBlockIndex = lastBlockNode.CommandsCount - 1;
                            }
                        }
                    }

                    // Reached after the walk has ended, so the loop moves on to the next
                    // initialization block.
                    if (currentBlockIndex < 0)
                    {
                        break;
                    }
                }
            }

            return RestartStatus.RestartWillBeLater;
        }

        private void DoBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Written under the same key that DoWhenUpdateGameState reads.
            e.SomeObject.Put("restart_popups_info", _shownPopups);
        }

        private void DoWhenUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            _shownPopups = e.SomeObject.GetArray<RestartPopupShownInfo>("restart_popups_info");
        }

        /// <summary>
        /// Goes through statuses in enum order and, for each, every entry holding that status. For
        /// each entry popup: it skips one already recorded as shown. A popup whose ShowTime differs
        /// from the entry's current status is recorded as shown without being queued, so later
        /// checks skip it as well. Matching popups are queued as window scenarios.
        /// </summary>
        private void ShowPopups()
        {
            foreach (RestartStatus status in Enum.GetValues(typeof(RestartStatus)))
            {
                var restartStatuses = _restartStatuses.Where(s => s.Value == status);
                foreach (var restartStatus in restartStatuses)
                {
                    foreach (var item in restartStatus.Key.Popups)
                    {
                        if (IsPopupShown(restartStatus.Key.ChainType, restartStatus.Key.ChapterNumber, item.Window))
                        {
                            continue;
                        }

                        if (item.ShowTime != restartStatus.Value)
                        {
                            MarkPopupAsShown(restartStatus.Key.ChainType, restartStatus.Key.ChapterNumber, item.Window);
                            continue;
                        }

                        // Every queued popup waits for the HUD to be the top window and for no
                        // level to be loading, plus any conditions from its config. Conditions the
                        // factory returns as null are dropped.
                        var condition = new List<IScenarioCondition>
                        {
                            _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                            _poolManager.Create<NoLoadingLevelCondition>()
                        };
                        var configConditions = item.Conditions.Select(c => _scenarioConditionsFactory.Create(c.Type, c.Parameters)).ToList();
                        configConditions.RemoveAll(c => c == null);
                        condition.AddRange(configConditions);

                        var scenario = _poolManager.Create<ShowWindowScenario>(item.Window,
                            item.StringParameters.ToDictionary<WindowParameterInfo, TypeOfParam, object>(s => s.Type, s => s.Value), true);
                        // Local copies for the closure. The handler detaches itself on the first
                        // Started event and records the popup as shown only once the scenario
                        // actually starts, not when it is queued.
                        var savedStatus = restartStatus;
                        var savedPopup = item;
                        System.EventHandler handler = null;
                        handler = (sender, generic) =>
                        {
                            ((IScenario)sender).Started -= handler;
                            MarkPopupAsShown(savedStatus.Key.ChainType, savedStatus.Key.ChapterNumber, savedPopup.Window);
                        };
                        scenario.Started += handler;
                        _scenariosQueue.AddScenario(new ExtendedScenario(scenario, new MultiplePopupCondition(condition)));
                    }
                }
            }
        }

        private bool IsPopupShown(StoryChainType chain, int chapter, LogicAtomWindow type)
        {
            var record = _shownPopups.FirstOrDefault(p => p.Chain == chain && p.Chapter == chapter && p.Type == type);
            // No record means the popup has not been shown.
            return record != null && record.IsShown;
        }

        private void MarkPopupAsShown(StoryChainType chain, int chapter, LogicAtomWindow type)
        {
            // Creates the record on first use, then sets it and saves right away, so the mark
            // survives a restart of the game.
            var record = _shownPopups.FirstOrDefault(p => p.Chain == chain && p.Chapter == chapter && p.Type == type);
            if (record == null)
            {
                record = new RestartPopupShownInfo(type, chain, chapter);
                _shownPopups.Add(record);
            }

            record.IsShown = true;
            _saveManager.Save(false);
        }
    }
}
