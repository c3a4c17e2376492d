using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Holds the rewards an event window shows tips for.
    /// </summary>
    public class RewardTipsInfoComponent : MonoBehaviour
    {
        public List<CelebrationRewardFullInfo> Rewards { get; private set; } = new List<CelebrationRewardFullInfo>();

        public void Init(List<CelebrationRewardFullInfo> rewards)
        {
            Rewards = rewards;
        }
    }
}
