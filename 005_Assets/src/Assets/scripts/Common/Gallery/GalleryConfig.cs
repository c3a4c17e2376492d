/*
 * Unity asset describing gallery floors, where only the first _readyFloorsCount serialized floors
 * are exposed. The ready list is rebuilt after each deserialization, and every floor query indexes
 * that trimmed list by zero-based floor number. Out-of-range floors yield null, or an empty list
 * plus a logged error for interactives. Interactive names are a separate list returned by
 * reference, so callers share and can change it.
 */
namespace Assets.scripts.Common.Gallery
{
  using System.Collections.Generic;
  using System.Linq;
  using Configs;

  /// <summary>
  /// Конфиг для галлереи
  /// </summary>
  public class GalleryConfig : UnityEngine.ScriptableObject, IGalleryConfig, UnityEngine.ISerializationCallbackReceiver
  {
    public const string GeneralString = "gallery";
    public const string LeaderboardName = "leaderboard";

    [UnityEngine.SerializeField]
    private int _readyFloorsCount;

    [UnityEngine.SerializeField]
    private List<string> _interactiveNames = new List<string>();

    [UnityEngine.SerializeField]
    private List<FloorData> _floors = new List<FloorData>();

    /// <summary>
    /// Not serialized; it is filled only in OnAfterDeserialize and stays empty until then.
    /// </summary>
    private List<FloorData> _readyFloors = new List<FloorData>();

    public int FloorsCount
    {
      get
      {
        return this._readyFloors.Count;
      }
    }

    public List<FloorData> GetAllFloors()
    {
      return this._readyFloors;
    }

    public int[] GetFloors()
    {
      // Floor numbers are simply 0 to count-1, so three ready floors give {0, 1, 2}.
      int[] floors = new int[this._readyFloors.Count];

      for (int i = 0; i < floors.Length; i++)
      {
        floors[i] = i;
      }

      return floors;
    }

    public List<FloorImprovementData> GetInteractivesByFloor(int floor)
    {
      if (floor < 0 || floor >= this._readyFloors.Count)
      {
        UnityEngine.Debug.LogError(string.Format("Can not find floor data with number {0}. Check your GalleryConfig.", floor));
        return new List<FloorImprovementData>();
      }

      return this._readyFloors[floor].FloorImprovements;
    }

    public FloorData GetFloorData(int floor)
    {
      if (this._readyFloors == null || floor < 0 || floor >= this._readyFloors.Count)
      {
        return null;
      }

      return this._readyFloors[floor];
    }

    public RoomData GetRoomData(int floor, int room)
    {
      if (this._readyFloors == null || floor < 0 || floor >= this._readyFloors.Count)
      {
        return null;
      }

      var fd = this._readyFloors[floor];

      if (fd.Rooms == null || room < 0 || room >= fd.Rooms.Count)
      {
        return null;
      }

      return fd.Rooms[room];
    }

    public List<string> GetInteractiveNames()
    {
      return this._interactiveNames;
    }

    public void AddInteractiveName(string improvementName)
    {
      this._interactiveNames.Add(improvementName);
    }

    public void OnBeforeSerialize()
    {
    }

    public void OnAfterDeserialize()
    {
      // Take clamps to the list length: a count of 5 with 3 serialized floors yields 3 ready
      // floors, and a count of 0 or less yields none.
      this._readyFloors = this._floors.Take(this._readyFloorsCount).ToList();
    }
  }
}
