/*
 * Unity asset mapping scroll locker types to their lock scroll info. A lookup returns the first
 * entry of the given type, or null when none exists.
 */
namespace Assets.scripts.Common.Gallery.Visual.Lockers
{
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  public class ScrollLockersConfig : ScriptableObject, IScrollLockersConfig
  {
    [SerializeField]
    private List<LockScrollInfo> _scrollInfo = new List<LockScrollInfo>();

    public LockScrollInfo GetLockScrollInfoByType(ScrollLockerTypes type)
    {
      return this._scrollInfo.FirstOrDefault(i => i.Type == type);
    }
  }
}
