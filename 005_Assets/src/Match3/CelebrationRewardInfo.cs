using System;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Config entry for one reward item.
    /// </summary>
    [Serializable]
    public class CelebrationRewardInfo
    {
        [SerializeField]
        private CurrencyItem _reward;

        public CurrencyItem Reward => _reward;
    }
}
