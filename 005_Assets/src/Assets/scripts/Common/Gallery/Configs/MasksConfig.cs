/*
 * Unity asset holding mask entries, each an ID with a list of names; lookups scan the serialized
 * list in order.
 */
namespace Assets.scripts.Common.Gallery.Configs
{
  using System.Collections.Generic;
  using System.Linq;
  using global::Common;
  using UnityEngine;

  public class MasksConfig : ScriptableObject, IMasksConfig
  {
    [SerializeField]
    private List<MaskData> _data = new List<MaskData>();
    

    public List<string> GetAllIDs()
    {
      return this._data.Select(x => x.ID).ToList();
    }

    public List<string> GetMasksNamesByID(string iD)
    {
      // Find returns the first matching entry; an unknown ID gives null, so reading Names throws
      // NullReferenceException.
      return this._data.Find(x => x.ID.Equals(iD)).Names;
    }
  }
}
