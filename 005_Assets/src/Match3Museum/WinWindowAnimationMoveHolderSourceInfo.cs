using System;
using Assets.External.Match3.scripts._api.Celebrations;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Config entry choosing where a reward currency flies to in the win window, per celebration.
    /// </summary>
    [Serializable]
    public class WinWindowAnimationMoveHolderSourceInfo
    {
        [SerializeField] private Common.CurrencyItemType _currencyType;
        [SerializeField] private CelebrationType _celebrationType;
        [SerializeField] private AnimationMoveHolderSource _moveHolderSource;

        public Common.CurrencyItemType CurrencyType
        {
            get { return _currencyType; }
        }

        public CelebrationType CelebrationType
        {
            get { return _celebrationType; }
        }

        public AnimationMoveHolderSource MoveHolderSource
        {
            get { return _moveHolderSource; }
        }
    }
}
