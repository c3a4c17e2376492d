/*
 * Spawns a chest prefab under this view, starts its animation with a currency key and hides the
 * grace parent. When the chest reports that its animation is done, the chest's tween object is
 * moved to the end point over 0.5 seconds, and then ChestAnimationFinished is raised. The spawned
 * chest component is kept in a field so the completion tween can reach it.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Match3Museum
{
    public class ChestRewardWinWindowAnimationView : MonoBehaviour
    {
        [SerializeField] private Transform _graceParent;
        [SerializeField] private Transform _endPoint;
        
        public event EventHandler ChestAnimationFinished;

        private ChestInM3AnimationComponent _chestInM3AnimationComponent;
        
        public void Play(GameObject prototype, Common.CurrencyItemType key)
        {  
            GameObject go = Instantiate(prototype);
            // Scale and position are reset after parenting, so the chest sits at this view's
            // origin at unit scale whatever values the prefab has.
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            
            _chestInM3AnimationComponent = go.GetComponent<ChestInM3AnimationComponent>();
            // The subscription comes before Init, so a finish raised as part of the chest's
            // startup is still caught.
            _chestInM3AnimationComponent.AnimationFinished += ChestComponentOnAnimationFinished;
            _chestInM3AnimationComponent.Init(key);
            
            _graceParent.gameObject.SetActive(false);
        }

        private void ChestComponentOnAnimationFinished(object sender, EventArgs eventArgs)
        {
            (sender as ChestInM3AnimationComponent).AnimationFinished -= ChestComponentOnAnimationFinished;
      
            // The target is the end point's localPosition, which is relative to the end point's
            // own parent and is applied as the chest tween object's local position.
            DOTween.To(() => _chestInM3AnimationComponent.TweenObject.transform.localPosition,
                        v => _chestInM3AnimationComponent.TweenObject.transform.localPosition = v, _endPoint.transform.localPosition, 0.5f)
                .SetEase(Ease.InOutSine).OnComplete(() =>
                {
                    ChestAnimationFinished?.Invoke(this, EventArgs.Empty);
                });
        }
    }
}
