/*
 * Unity asset grouping dependent tasks by floor number, where every query takes the first entry
 * whose Floor matches. A missing floor gives an empty list or StoryChainType.Unknown rather than
 * null.
 */
namespace Assets.scripts.Common.Gallery
{
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;
  using Match3Museum;

  public class GalleryObjectivesConfig : ScriptableObject, IGalleryObjectivesConfig
  {
    [SerializeField]
    private List<TaskFloorData> _floors = new List<TaskFloorData>();

    public int[] GetFloors()
    {
      // Floor numbers come in serialized order, duplicates included.
      return this._floors.Select(f => f.Floor).ToArray();
    }

    public List<string> GetTasksIdsForFloor(int floor)
    {
      var floorTask = this._floors.FirstOrDefault(f => f.Floor == floor);

      return floorTask == null ? new List<string>() : floorTask.Tasks.Select(t => t.Id).ToList();
    }

    public List<DependentTaskData> GetTasksForFloor(int floor)
    {
      var floorTask = this._floors.FirstOrDefault(f => f.Floor == floor);

      // Returns the serialized list itself, so caller changes alter the asset's data; the
      // missing-floor case returns a new list on each call.
      return floorTask == null ? new List<DependentTaskData>() : floorTask.Tasks;
    }
    
    public StoryChainType GetChainTypeForFloor(int floor)
    {
      var floorTask = this._floors.FirstOrDefault(f => f.Floor == floor);
      if (floorTask != null)
      {
        return floorTask.ChainType;
      }
      return StoryChainType.Unknown;
    }
  }
}
