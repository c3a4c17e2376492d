/*
 * Unity asset that holds two lists set in the inspector, one of reward window settings and one of
 * special reward settings for tips. Its getters return these same list instances through
 * IRewardVisualConfig.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public class RewardVisualConfig : ScriptableObject, IRewardVisualConfig
    {
        [SerializeField] private List<RewardWindowSettings> _rewardWindowSettingsList;
        [SerializeField] private List<SpecialRewardSettingsForTips> _specialRewardSettingsForTipsList;

        public List<RewardWindowSettings> RewardWindowSettingsList { get { return _rewardWindowSettingsList; } }

        public List<SpecialRewardSettingsForTips> SpecialRewardSettingsForTipsList { get { return _specialRewardSettingsForTipsList; } }
    }
}
