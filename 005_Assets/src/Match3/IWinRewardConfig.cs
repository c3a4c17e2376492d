using Match3;

namespace Match3
{
    /// <summary>
    /// Initialize comes before GetReward and before the conversion reward is read.
    /// </summary>
    public interface IWinRewardConfig
    {
        /// <summary> сколько очков дадут за конвертацию ходов в бустеры </summary>
        int RewardForConversionTurnToBoost { get; }
        
        void Initialize();
        /// <summary>
        /// Points awarded for one item type when a level is won.
        /// </summary>
        int GetReward(ItemType item);
    }
}
