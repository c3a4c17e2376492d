using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class EventsRewardConfig : ScriptableObject, IEventsRewardConfig
    {
        [SerializeField] private List<EventRewardsInfo> _eventRewards = new List<EventRewardsInfo>();
        [SerializeField] private List<CarouselEventRewardItemInfo> _carouselRewards = new List<CarouselEventRewardItemInfo>();

        public List<CelebrationRewardFullInfo> GetRewardItems(CelebrationTypeInfo celebrationTypeInfo)
        {
            // The first entry of a type wins; a type with no entry gets a new empty list, never
            // null.
            var info = _eventRewards.FirstOrDefault(e => e.CelebrationTypeInfo == celebrationTypeInfo);
            return info == null
                ? new List<CelebrationRewardFullInfo>()
                : info.Rewards.Select(r => new CelebrationRewardFullInfo(r.Reward, r.NeededAmount)).ToList();
        }

        public List<CurrencyItem> GetCarouselReward(CelebrationTypeInfo celebrationTypeInfo)
        {
            var info = _carouselRewards.FirstOrDefault(c => c.CelebrationTypeInfo == celebrationTypeInfo);
            // Hands back the configured list itself, not a copy; an unknown type gets a new empty
            // list.
            return info == null ? new List<CurrencyItem>() : info.RewardInfoList;
        }

        /// <summary>
        /// An event's rewards, each given once its progress reaches the needed amount.
        /// </summary>
        [Serializable]
        public class EventRewardsInfo
        {
            public CelebrationTypeInfo CelebrationTypeInfo;
            public List<EventRewardInfo> Rewards = new List<EventRewardInfo>();
        }

        [Serializable]
        public class EventRewardInfo
        {
            public CelebrationRewardInfo Reward;
            public int NeededAmount;
        }
    }
}
