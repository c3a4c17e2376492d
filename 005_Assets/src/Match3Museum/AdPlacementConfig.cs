/*
 * Inspector-edited asset that maps an in-game video source, optionally narrowed by a custom source
 * string, to a placement string. GetAdPlacement scans the list in order and returns the first
 * matching entry's IronsourcePlacement, or an empty string when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3Museum
{
	public class AdPlacementConfig : ScriptableObject, IAdPlacementConfig
	{
		#region inspector fields

		[SerializeField] private List<AdPlacementInfo> _ingamePlacementList;

		#endregion

		public string GetAdPlacement(AdVideoSource ingamePlacement, string customIngameSource)
		{
			// A null or empty custom source matches any entry for the placement; otherwise partial
			// entries match by prefix (entry "shop" matches "shop_daily"), and the rest need an
			// exact match.
			var res = this._ingamePlacementList.FirstOrDefault(t =>
				t.IngamePlacement == ingamePlacement &&
				(string.IsNullOrEmpty(customIngameSource) ||
				 (t.CheckCustomEventSourcePartly && customIngameSource.StartsWith(t.CustomIngameSource)) ||
				 (!t.CheckCustomEventSourcePartly && customIngameSource == t.CustomIngameSource)));

			if (null != res)
				return res.IronsourcePlacement;

			return string.Empty;
		}
	}

	[Serializable]
	public class AdPlacementInfo
	{
		#region inspector fields

		[SerializeField] private AdVideoSource _ingamePlacement;
		[SerializeField] private string _ironsourcePlacement;
		[SerializeField] private string _customIngameSource;
		[SerializeField] private bool _checkCustomEventSourcePartly;

		#endregion

		public AdVideoSource IngamePlacement
		{
			get { return this._ingamePlacement; }
		}

		public string CustomIngameSource
		{
			get { return this._customIngameSource; }
		}

		public bool CheckCustomEventSourcePartly
		{
			get { return this._checkCustomEventSourcePartly; }
		}

		public string IronsourcePlacement
		{
			get { return this._ironsourcePlacement; }
		}
	}
}
