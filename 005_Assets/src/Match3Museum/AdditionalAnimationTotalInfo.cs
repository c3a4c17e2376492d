using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Config entry of a currency shown in the win window's additional reward list, and whether its
    /// total shows before or after the reward lands.
    /// </summary>
    [Serializable]
    public class AdditionalAnimationTotalInfo
    {
        [SerializeField] private CurrencyItemType _currency;
        [SerializeField] private AnimationTotalInfoType _type;

        public CurrencyItemType Currency => _currency;

        public AnimationTotalInfoType Type => _type;
    }
}
