/*
 * Keeps a registry of event ad managers keyed by Tag and picks which one the game should use.
 * Managers are added, configured, activated and deactivated by tag, and most lookups log an error
 * and do nothing when the tag is unknown. GetAdManager returns the most recently added manager
 * that is active, or the shared null manager, so callers never receive null.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts._ipml.Ads
{
	public class AdsAggregator : IAdsAggregator
	{
		#region fields

		private readonly List<ActiveEventAdManager> _adManagers = new List<ActiveEventAdManager>();
		private readonly IEventAdManager _nullAdManager = NullEventAdManager.NullAdManager;

		#endregion

		public void AddAdsManager(IEventAdManager adManager)
		{
			// Tags must be unique; a duplicate is logged and ignored, so the first registration is
			// kept.
			if (this._adManagers.Any(m => m.AdManager.Tag == adManager.Tag))
			{
				Debug.LogError("You try to add already existing ad manager: " + (string) adManager.Tag);
				return;
			}

			this._adManagers.Add(new ActiveEventAdManager(adManager));
		}

		public void RemoveAdManager(Tag tag)
		{
			var manager = this._adManagers.FirstOrDefault(m => m.AdManager.Tag == tag);
			if (manager == null)
			{
				Debug.LogError("You try to remove non existing ad manager: " + (string) tag);
				return;
			}

			this._adManagers.Remove(manager);
		}

		public void UpdateAdManager(Tag tag, Dictionary<string, object> dic)
		{
			var adManager = this._adManagers.FirstOrDefault(m => m.AdManager.Tag == tag);
			if (adManager == null)
			{
				Debug.LogError("Unknown ad manager: " + (string) tag);
				return;
			}

			adManager.AdManager.InitializeFromConfig(dic);
		}

		public void ActivateAdManager(Tag tag)
		{
			var m = this._adManagers.FirstOrDefault(manager => manager.AdManager.Tag == tag);
			if (m == null)
			{
				Debug.LogError("Unknown ad manager: " + (string) tag);
				return;
			}

			m.Activate();
		}

		public void DeactivateAdManager(Tag tag)
		{
            // Unlike the other tag operations, an unknown tag here is silently ignored.
            foreach (var adManager in this._adManagers.Where(m => m.AdManager.Tag == tag).ToArray())
			    adManager.Deactivate();
		}

		public IEventAdManager GetAdManager()
		{
			// Activating one manager does not deactivate the others, so when several are active
			// the one added last wins; e.g. with A added before B and both active, B is returned.
			var m = this._adManagers.LastOrDefault(manager => manager.Active);
			return m != null ? m.AdManager : this._nullAdManager;
		}

		/// <summary>
		/// Pairs a manager with the Active flag that GetAdManager reads; Activate and Deactivate
		/// also copy that flag onto the manager's own IsActive.
		/// </summary>
		private class ActiveEventAdManager
		{
			public ActiveEventAdManager(IEventAdManager eventAdManager)
			{
				AdManager = eventAdManager;
			}

			public bool Active { get; private set; }

			public IEventAdManager AdManager { get; private set; }

			public void Activate()
			{
				Active = true;
				AdManager.IsActive = true;
			}

			public void Deactivate()
			{
				Active = false;
				AdManager.IsActive = false;
			}
		}
	}
}
