/*
 * Serializable data pairing a sprite with a CurrencyItem for one reward entry.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    [Serializable]
    public class WheelOfFortuneRewardItem
    {
        public Sprite sprite;
        public CurrencyItem CurrencyItem;
    }
}
