/*
 * Unity asset listing gallery tasks. A task is found by object ID and stage, taking the first
 * match, or null when none fits.
 */
namespace Assets.scripts.Common.Gallery
{
  using UnityEngine;
  using System.Collections.Generic;
  using System.Linq;

  public class GalleryFlowConfig : ScriptableObject, IGalleryFlowConfig
  {
    [SerializeField]
    private List<TaskData> _tasks = new List<TaskData>();

    public TaskData GetTaskByStage(string objId, int stage)
    {
      return this._tasks.FirstOrDefault(t => t.ID == objId && t.Stage == stage);
    }
  }
}
