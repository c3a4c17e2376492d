using System.Collections.Generic;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The rewards each event gives as its progress grows, and the reward its carousel offers.
    /// </summary>
    public interface IEventsRewardConfig
    {
        List<CelebrationRewardFullInfo> GetRewardItems(CelebrationTypeInfo celebrationTypeInfo);

        List<CurrencyItem> GetCarouselReward(CelebrationTypeInfo celebrationTypeInfo);
    }
}
