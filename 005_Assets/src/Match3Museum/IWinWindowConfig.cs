/*
 * Win window reward configuration. It gives the default main reward and sorts currency types into
 * main, additional or chest rewards. It also looks up animation sources and total types for
 * additional rewards.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Common;

namespace Match3Museum
{
	public interface IWinWindowConfig
    {
        AnimationMoveHolderSource GetAnimationMoveHolderSource(CurrencyItemType animationMoveHolderCurrencyType, 
            CelebrationType celebrationType);
        CurrencyItemType DefaultMainReward { get; }
        bool IsMainReward(CurrencyItemType type);
        bool IsAdditionalReward(CurrencyItemType type);
        bool IsChestReward(CurrencyItemType type);
        AnimationTotalInfoType GetTypeForAdditionalReward(CurrencyItemType type);
    }
}
