/*
 * Reacts to objective stages finishing by applying the gallery task for that stage. A task can
 * switch the current floor, enable or disable floor interactives with an optional sound each, and
 * queue a flowchart block. Initialize subscribes to BeforeStageFinished, and each event goes
 * through CompleteObjective. It first drops objectives whose progress chain belongs to no gallery
 * floor, then looks up the task by objective type and current stage index. The block is queued
 * with the same three conditions the completed-picture listener uses.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Assets.scripts.Common.States.Narrative;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Flow
{
  public class GalleryFlowController : IGalleryFlowController
  {
    private readonly IObjectivesManager _objectivesManager;
    private readonly IGalleryFlowConfig _flowConfig;
    private readonly IGalleryInteractivesController _interactivesController;
    private readonly IProgressConfig _progressConfig;
    private readonly IGalleryObjectivesConfig _galleryObjectivesConfig;
    private readonly IAudioManager _audioManager;
    private readonly IGalleryFloorHolder _galleryFloorHolder;
    private readonly IScenariosQueue _scenariosQueue;
    private readonly IPoolManager _poolManager;
    private readonly IGalleryConfig _galleryConfig;

    public GalleryFlowController(IObjectivesManager objectivesManager, IGalleryFlowConfig flowConfig,
      IGalleryInteractivesController interactivesController, IProgressConfig progressConfig,
      IGalleryObjectivesConfig galleryObjectivesConfig, IAudioManager audioManager,
      IGalleryFloorHolder galleryFloorHolder, IScenariosQueue scenariosQueue, IPoolManager poolManager,
      IGalleryConfig galleryConfig)
    {
      _objectivesManager = objectivesManager;
      _flowConfig = flowConfig;
      _interactivesController = interactivesController;
      _progressConfig = progressConfig;
      _galleryObjectivesConfig = galleryObjectivesConfig;
      _audioManager = audioManager;
      _galleryFloorHolder = galleryFloorHolder;
      _scenariosQueue = scenariosQueue;
      _poolManager = poolManager;
      _galleryConfig = galleryConfig;
    }

    public void Initialize()
    {
      // Stage completions are only seen after Initialize runs. Calling it twice would subscribe
      // twice and apply each task twice.
      _objectivesManager.BeforeStageFinished += HandleStageFinished;
    }

    private void HandleStageFinished(object sender, EventArgsGeneric<IObjective> e)
    {
      CompleteObjective(e.SomeObject);
    }

    private void CompleteObjective(IObjective objective)
    {
      LevelProgressInfo progressInfo = _progressConfig.GetLevelProgressInfo(objective.ObjectiveType);
      int[] floors = _galleryConfig.GetFloors();
      // An objective goes on only if its chain type matches the chain type of at least one
      // configured floor. With no floors at all, All returns true and every objective is skipped.
      if (floors.All(f => progressInfo.ChainType != _galleryObjectivesConfig.GetChainTypeForFloor(f))) 
        return;
      
      TaskData taskData = _flowConfig.GetTaskByStage(objective.ObjectiveType, objective.CurrentStageIndex);
      if (taskData == null)
      {
        // A gallery-chain stage with no task is logged rather than thrown, and no floor or
        // interactive changes are made.
        Debug.LogError($"Can not find {objective.ObjectiveType} objective with index {objective.CurrentStageIndex}. Check your GalleryTasksConfig.");
        return;
      }
    
      // The floor is switched even when the task lists no objects to enable or disable.
      _galleryFloorHolder.CurrentFloor = taskData.SwitchToFloor;
      foreach (FloorInteractiveData floorObject in taskData.EnableObjects)
      {
        _interactivesController.Enable(floorObject.Floor, floorObject.InteractiveId);
        if (floorObject.AudioClip != null)
          _audioManager.PlayFx(floorObject.AudioClip);
      }

      // Disables run after enables, so an interactive listed in both lists ends up disabled. Each
      // listed sound plays even when Enable or Disable returns early because the interactive is
      // already in that state.
      foreach (FloorInteractiveData floorObject in taskData.DisableObjects)
      {
        _interactivesController.Disable(floorObject.Floor, floorObject.InteractiveId);
        if (floorObject.AudioClip != null)
          _audioManager.PlayFx(floorObject.AudioClip);
      }

      // Tasks without a block name end here, after their floor and interactive changes.
      if (string.IsNullOrEmpty(taskData.ExecuteBlockName))
        return;
    
      IScenario executeFlowchartBlockScenario =
        _poolManager.Create<ExecuteFlowchartBlockScenario>(taskData.ExecuteBlockName);
      MultiplePopupCondition condition = new MultiplePopupCondition(new List<IScenarioCondition>
      {
        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
        _poolManager.Create<NoLoadingLevelCondition>(),
        _poolManager.Create<Assets.scripts.Common.Scenarios.Global.Conditions.NarrativeStateCondition>(NarrativeStateTypes.Gallery)
      });
      _scenariosQueue.AddScenario(new ExtendedScenario(executeFlowchartBlockScenario, condition));

    }
  }
}
