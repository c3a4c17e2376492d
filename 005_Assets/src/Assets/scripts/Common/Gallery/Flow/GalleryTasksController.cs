/*
 * Adds gallery objectives to the objectives manager once all of their dependency objectives are
 * finished. Initialize rebuilds a task list per floor from the objectives config and adds every
 * task that is ready at that point. After that, each finished objective rechecks only the floors
 * whose chain type matches its own. A task is added only if it is neither finished nor already
 * current. AddObjective builds the task's stages from progress config and registers the objective
 * under its chain type.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Gallery.Flow
{
  public class GalleryTasksController : IGalleryTasksController
  {
    private readonly IObjectivesManager _objectivesManager;
    private readonly IGalleryObjectivesConfig _galleryObjectivesConfig;
    private readonly IProgressConfig _progressConfig;
    private readonly global::Common.IPoolManager _poolManager;
    private readonly IGalleryConfig _galleryConfig;
    /// <summary>
    /// Filled by Initialize. Objectives that finish before Initialize runs trigger nothing, because
    /// the loop finds no floors.
    /// </summary>
    private readonly Dictionary<int, List<DependentTaskData>> _tasksByFloor = new Dictionary<int, List<DependentTaskData>>();

    public GalleryTasksController(IObjectivesManager objectivesManager,
      IGalleryObjectivesConfig galleryObjectivesConfig, IProgressConfig progressConfig,
      global::Common.IPoolManager poolManager, IGalleryConfig galleryConfig)
    {
      _objectivesManager = objectivesManager;
      _galleryObjectivesConfig = galleryObjectivesConfig;
      _progressConfig = progressConfig;
      _poolManager = poolManager;
      _galleryConfig = galleryConfig;
      objectivesManager.FinishedObjective += HandleObjectiveFinished;
    }

    public void Initialize()
    {
      int[] floors = _galleryConfig.GetFloors();
      // Clearing first lets Initialize run again without Add throwing on an existing floor key. A
      // floor repeated within GetFloors would still throw.
      _tasksByFloor.Clear();
      foreach (int floor in floors)
      {
        _tasksByFloor.Add(floor,  _galleryObjectivesConfig.GetTasksForFloor(floor));
      }

      AddTasksIfNeeded();
    }

    private void AddTasksIfNeeded()
    {
      IObjective[] currentObjectives = _objectivesManager.GetCurrentObjectives();
      foreach (var tasksFloor in _tasksByFloor)
      {
        foreach (DependentTaskData task in tasksFloor.Value)
        {
          // A task with an empty dependency list passes at once, since Any over an empty list is
          // false.
          if (task.Dependencies.Any(t=>!_objectivesManager.IsObjectiveFinished(t)))
            continue;
          if (!_objectivesManager.IsObjectiveFinished(task.Id) &&
              !currentObjectives.Any(o => o.ObjectiveType == task.Id))
            AddObjective(task.Id);
        }
      }
    }

    private void HandleObjectiveFinished(object sender, EventArgsGeneric<IObjective> e)
    {
      LevelProgressInfo progressInfo = _progressConfig.GetLevelProgressInfo(e.SomeObject.ObjectiveType);
      IObjective[] currentObjectives = _objectivesManager.GetCurrentObjectives();
      foreach (var tasksFloor in _tasksByFloor)
      {
        // Only floors on the finished objective's chain are rechecked. A task whose last
        // dependency is on another chain waits until Initialize runs again or an objective on its
        // own floor's chain finishes.
        if (progressInfo.ChainType != _galleryObjectivesConfig.GetChainTypeForFloor(tasksFloor.Key))
          continue;
        
        foreach (DependentTaskData task in tasksFloor.Value)
        {
          if (task.Dependencies.Any(t=>!_objectivesManager.IsObjectiveFinished(t)))
            continue;
          if (!_objectivesManager.IsObjectiveFinished(task.Id) &&
              !currentObjectives.Any(o => o.ObjectiveType == task.Id))
            AddObjective(task.Id);
        }
      }
    }

    private void AddObjective(string objectiveId)
    {
      // Repeats the callers' checks, so calls with ids that are already finished or current are
      // ignored here too.
      if (_objectivesManager.IsObjectiveFinished(objectiveId) ||
          _objectivesManager.GetCurrentObjective(objectiveId) != null)
        return;
      LevelProgressInfo progressInfo = _progressConfig.GetLevelProgressInfo(objectiveId);
      List<ObjectiveStageData> stages = new List<ObjectiveStageData>();
      foreach (var stage in progressInfo.Stages)
      {
        ObjectiveStageData objectiveStageData = new ObjectiveStageData();
        DataRepository repository = new DataRepository();
        // Each configured stage is turned into an ObjectiveStageData by serializing it into a new
        // DataRepository and deserializing from there.
        stage.Serialize(repository);
        objectiveStageData.DeSerialize(repository);
        stages.Add(objectiveStageData);
      }
      ObjectiveModel objectiveModel = new ObjectiveModel(objectiveId, stages);
      IObjective objective = _poolManager.Create<Objective>(objectiveModel, progressInfo);

      // The objective is registered under the chain type from its own progress info.
      _objectivesManager.AddObjective(objective, progressInfo.ChainType);
    }
  }
}
