/*
 * Filters the configured passersby, visitors and a single cat entry by map. It can either collect
 * all characters for a map or find one character by type. Null arrays are skipped, so an
 * unassigned field contributes nothing instead of failing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
	[CreateAssetMenu(menuName = "Configs/VisitorsControllerConfig")]
	public class VisitorsControllerConfig : ScriptableObject, IVisitorsControllerConfig
	{
		[SerializeField]
		private PasserbyInfo[] _passerbyInfos;
		[SerializeField]
		private VisitorInfo[] _visitorsInfos;
		[SerializeField]
		private CatInfo _catInfo;

		/// <summary>
		/// Passersby come first, then visitors, each in array order; the cat entry is never
		/// included here, only in GetVisitorByType.
		/// </summary>
		public AbstractVisitorsInfo[] GetVisitorsInfo(MapNames mapNames)
		{
			List<AbstractVisitorsInfo> result = new List<AbstractVisitorsInfo>();

			if (_passerbyInfos != null)
			{
				result.AddRange(
					_passerbyInfos.Where(passerby => passerby.MapName == mapNames)
					.Cast<AbstractVisitorsInfo>());
			}

			if (_visitorsInfos != null)
			{
				result.AddRange(
					_visitorsInfos.Where(visitor => visitor.MapName == mapNames)
					.Cast<AbstractVisitorsInfo>());
			}

			return result.ToArray();
		}

		/// <summary>
		/// Searches passersby, then visitors, then the cat, and returns the first entry whose type
		/// and map both match. If a type appears in more than one group, the earlier group wins; no
		/// match returns null.
		/// </summary>
		public AbstractVisitorsInfo GetVisitorByType(VisitorType type, MapNames mapNames)
		{
			if (_passerbyInfos != null)
			{
				foreach (PasserbyInfo passerbyInfo in _passerbyInfos)
				{
					if (passerbyInfo.Type == type && passerbyInfo.MapName == mapNames)
					{
						return passerbyInfo;
					}
				}
			}

			if (_visitorsInfos != null)
			{
				foreach (VisitorInfo visitorInfo in _visitorsInfos)
				{
					if (visitorInfo.Type == type && visitorInfo.MapName == mapNames)
					{
						return visitorInfo;
					}
				}
			}

			if (_catInfo != null && _catInfo.Type == type && _catInfo.MapName == mapNames)
			{
				return _catInfo;
			}
			return null;
		}
	}
}
