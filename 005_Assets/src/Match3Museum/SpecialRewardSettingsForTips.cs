using System;

namespace Match3Museum
{
    /// <summary>
    /// Config entry of the reward visual config for special rewards in tips.
    /// </summary>
    [Serializable]
    public class SpecialRewardSettingsForTips
    {
    }
}
