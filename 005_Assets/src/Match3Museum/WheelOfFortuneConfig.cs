/*
 * Defines the wheel of fortune's data: a level threshold and a list of possible results, each with
 * a sprite, win chance, text and reward items that GetReward gathers into one currency pack.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Match3Museum
{
    [Serializable]
    public class WheelOfFortuneResult
    {
        public Sprite sprite;
        public int winChance;
        public string text = string.Empty;
        public List<WheelOfFortuneRewardItem> rewardItems = new List<WheelOfFortuneRewardItem>();

        public WheelOfFortuneResult()
        {

        }

        public CurrencyPack GetReward()
        {
            var result = new CurrencyPack();

            foreach (var loot in rewardItems)
            {
                // Each reward's currency item goes through FromAnotherItem before ResetItem; with
                // no reward items, the pack is returned as constructed.
                result.ResetItem(CurrencyItem.FromAnotherItem(loot.CurrencyItem));
            }

            return result;
        }

        public bool IsJackpot()
        {
            // A result counts as a jackpot only by holding exactly five reward items, whatever
            // they contain.
            return rewardItems.Count == 5;
        }
    }

    public class WheelOfFortuneConfig : ScriptableObject
    {
        [Header("До какого уровня нет колеса")]
        public int AfterPlayerLevel = 11;
        public List<WheelOfFortuneResult> results = new List<WheelOfFortuneResult>();
    }
}
