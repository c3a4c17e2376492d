/*
 * StartAnimation starts a coroutine that spawns up to ten empty objects and tweens them one after
 * another from the start position to the end. Each landing raises the decrease event and then the
 * increase event with that piece's share of the amount. AllMovesDone follows once every piece has
 * landed.
 */
using System;
using System.Collections;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using DG.Tweening;
using UnityEngine;

namespace Match3Museum
{
    public class AnimationMoveHolderManager : IAnimationMoveHolderManager
    {
        private const int MaxPieces = 10;
        private const float FlyTime = 0.3f;
        private const float PieceDelay = 0.05f;

        private readonly ICoroutine _coroutine;

        public event EventHandler<EventArgsGeneric<AnimationMoveHolderSource>> AllMovesDone;
        public event EventHandler<EventArgsGeneric<AnimationMoveHolderSource, int>> AddedValueIncreased;
        public event EventHandler<EventArgsGeneric<AnimationMoveHolderSource, int>> RemovedValueDecreased;

        public AnimationMoveHolderManager(ICoroutine coroutine)
        {
            _coroutine = coroutine;
        }

        public void StartAnimation(AnimationMoveHolderSource source, CurrencyItemType currencyType, int amount, Vector3 startPosition,
            Transform parent = null, Transform end = null, CelebrationType celebrationType = CelebrationType.None)
        {
            _coroutine.StartCoroutine(Fly(source, amount, startPosition, parent, end));
        }

        private IEnumerator Fly(AnimationMoveHolderSource source, int amount, Vector3 startPosition, Transform parent, Transform end)
        {
            // With an amount of 23 there are 10 pieces: 23 / 10 is 2 and the remainder is 3, so
            // the first three pieces carry 3 and the other seven carry 2, which adds up to 23.
            // With an amount of 0 or less the loop is skipped and AllMovesDone fires at once.
            var pieces = Mathf.Min(amount, MaxPieces);
            var landed = 0;
            for (var i = 0; i < pieces; i++)
            {
                // The pieces share the amount; the first ones carry the remainder.
                var value = amount / pieces + (i < amount % pieces ? 1 : 0);
                var piece = new GameObject("piece");
                // The parent is set first and the position is then set in world space, so the
                // piece starts at startPosition whatever its parent is.
                piece.transform.SetParent(parent, false);
                piece.transform.position = startPosition;
                // With no end transform the tween targets startPosition, so the piece stays where
                // it is until FlyTime passes.
                DOTween.To(() => piece.transform.position, v => piece.transform.position = v, end != null ? end.position : startPosition, FlyTime).OnComplete(() =>
                {
                    UnityEngine.Object.Destroy(piece);
                    RemovedValueDecreased?.Invoke(this, new EventArgsGeneric<AnimationMoveHolderSource, int>(source, value));
                    AddedValueIncreased?.Invoke(this, new EventArgsGeneric<AnimationMoveHolderSource, int>(source, value));
                    landed++;
                });
                // Each piece starts 0.05 seconds after the previous one, so they fly one after
                // another.
                yield return new WaitForSeconds(PieceDelay);
            }
            // landed is raised only inside each tween's completion callback, so this loop waits
            // frame by frame until the last piece has arrived.
            while (landed < pieces)
            {
                yield return null;
            }
            AllMovesDone?.Invoke(this, new EventArgsGeneric<AnimationMoveHolderSource>(source));
        }
    }
}
