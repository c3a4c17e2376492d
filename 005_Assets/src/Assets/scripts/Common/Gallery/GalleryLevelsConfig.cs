/*
 * Unity asset of per-floor level data, looked up by the stored Floor value rather than list index;
 * the first match wins, and the result is null when none is found.
 */
namespace Assets.scripts.Common.Gallery
{
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  public class GalleryLevelsConfig : ScriptableObject, IGalleryLevelsConfig
  {
    [SerializeField]
    private List<GalleryFloorLevelsData> _floorLevelsDatas;

    public GalleryFloorLevelsData GetFloorLevelsData(int floor)
    {
      return this._floorLevelsDatas.FirstOrDefault(d => d.Floor == floor);
    }
  }
}
