using System;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Config entry telling when an additional reward currency is counted in the win animation.
    /// </summary>
    [Serializable]
    public class AdditionalAnimationTotalInfo
    {
        [SerializeField] private Common.CurrencyItemType _currency;
        [SerializeField] private AnimationTotalInfoType _type;

        public Common.CurrencyItemType Currency
        {
            get { return _currency; }
        }

        public AnimationTotalInfoType Type
        {
            get { return _type; }
        }
    }
}
