/*
 * Visual config contract exposing reward window settings and special tip reward settings as lists.
 */
namespace Match3Museum
{
	using System.Collections.Generic;
	using Common;

	public interface IRewardVisualConfig
    {
        List<RewardWindowSettings> RewardWindowSettingsList { get; }

        List<SpecialRewardSettingsForTips> SpecialRewardSettingsForTipsList { get; }
    }
}
