/*
 * A registry of ad managers keyed by Tag. Each manager can be added, removed, updated with a
 * dictionary, activated or deactivated, and GetAdManager returns one manager without taking any
 * selector argument.
 */
using Common;
using Match3Museum;
using System.Collections.Generic;

namespace Assets.scripts._ipml.Ads {
	public interface IAdsAggregator {
		void AddAdsManager(IEventAdManager adManager);
		void RemoveAdManager(Tag tag);
		void UpdateAdManager(Tag tag, Dictionary<string, object> dic);
		void ActivateAdManager(Tag tag);
		void DeactivateAdManager(Tag tag);
		IEventAdManager GetAdManager();
	}
}
