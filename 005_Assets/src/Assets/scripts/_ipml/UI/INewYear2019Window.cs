/*
 * A window that is initialized with a list of celebration reward infos.
 */
using Match3Museum;
using System.Collections.Generic;

namespace Assets.scripts._ipml.UI {
	public interface INewYear2019Window {
		void Init(List<CelebrationRewardFullInfo> rewardInfoList);
	}
}
