using System;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Flies an amount of a currency from a start point to its counter in pieces; each landing piece
    /// moves its part from the removed side to the added side.
    /// </summary>
    public interface IAnimationMoveHolderManager
    {
        event EventHandler<EventArgsGeneric<AnimationMoveHolderSource>> AllMovesDone;
        event EventHandler<EventArgsGeneric<AnimationMoveHolderSource, int>> AddedValueIncreased;
        event EventHandler<EventArgsGeneric<AnimationMoveHolderSource, int>> RemovedValueDecreased;

        void StartAnimation(AnimationMoveHolderSource source, CurrencyItemType currencyType, int amount, Vector3 startPosition,
            Transform parent = null, Transform end = null, CelebrationType celebrationType = CelebrationType.None);
    }
}
