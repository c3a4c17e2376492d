/*
 * Out-of-moves window contract configured through price, move count, objectives, rewards and event
 * info.
 */
namespace Match3Museum
{
	using System;
	using Common;
	using UnityEngine;

	public interface IOutOfMovesWindow
    {
        void SetPrice(int price);
        void SetMovesCount(int moves);
        void AddObjective(GameObject go);

        void SetRewards(CurrencyPack rewards);

        /// <summary>
        /// Passing a function rather than a number lets the window read the remaining seconds on
        /// each call instead of one fixed value.
        /// </summary>
        void SetEventInfo(string celebrationNameKey, Sprite ribbonSprite, Sprite eventSprite, Func<float> timeToFinishInSeconds);
    }
}
