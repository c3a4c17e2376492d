/*
 * Declares level-wide settings: slot size and padding, swap and drop speeds, and the horizontal
 * and vertical pattern lists a match search uses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public interface ICommonLevelConfig
    {
        int AmountMatches { get; }

        /// <summary>
        /// The number of the last main level.
        /// </summary>
        int MaxLevel { get; }

        Vector2 SlotSize { get; }

        Vector2 Padding { get; }

        float SwapItemSpeed { get; }

        float DropItemStartSpeed { get; }

        List<PatternData> PatternHorisontalSearch { get; }

        List<PatternData> PatternVerticalSearch { get; }
    }
}
