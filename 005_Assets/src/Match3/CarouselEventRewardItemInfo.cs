/*
 * A Unity-serializable pairing of a celebration type with the currency items it rewards, editable
 * in the Inspector under the headers shown.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;
using UnityEngine;

namespace Match3
{
    [Serializable]
    public class CarouselEventRewardItemInfo
    {
        [Header("Celebration Name")]
        [SerializeField]
        public CelebrationTypeInfo CelebrationTypeInfo;

        [Header("Reward")]
        [SerializeField]
        public List<CurrencyItem> RewardInfoList = new List<CurrencyItem>();
    }
}
