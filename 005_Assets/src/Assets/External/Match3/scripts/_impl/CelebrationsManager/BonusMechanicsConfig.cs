using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    [Serializable]
    public class BonusMechanicsLevelReward
    {
        public LevelType levelType;
        public CurrencyPack pack;
    }

    /// <summary>
    /// An event's bonus: the currency a level of each kind pays and the seconds a bonus level stays.
    /// </summary>
    public class BonusMechanicsConfig : ScriptableObject, IBonusMechanicsConfig
    {
        [SerializeField] private int _bonusLevelTime;
        [SerializeField] private List<BonusMechanicsLevelReward> _rewards = new List<BonusMechanicsLevelReward>();

        public int BonusLevelTime
        {
            get { return _bonusLevelTime; }
        }

        public CurrencyPack GetCurrencyPack(LevelType levelType)
        {
            var reward = _rewards.FirstOrDefault(r => r.levelType == levelType);
            return reward != null ? CurrencyPack.FromAnotherPack(reward.pack) : new CurrencyPack();
        }
    }
}
