using UnityEngine;

namespace Match3Museum
{
    public interface IOutOfMovesRewardsConfig
    {
        /// <summary>
        /// Returns reward data for the given level number.
        /// </summary>
        OutOfMovesRewardsData GetRewardByLosingLevel( int level );
    }


}
