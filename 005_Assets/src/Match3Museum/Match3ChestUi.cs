/*
 * Shows the chest that matches a chosen type and plays its closing fly-away sequence. The animator
 * switches to the close state with no blend, then a coroutine waits for phase one, tweens the
 * object to the target's local position and waits for phase two. IsAnimationActive becomes true
 * before ActivateAnimation returns, because the coroutine runs up to its first yield at once, and
 * it stays true until phase two ends.
 */
using System.Collections.Generic;
using Common;
using DG.Tweening;
using UnityEngine;

namespace Match3Museum

{
    public class Match3ChestUi : MonoBehaviour
    {
        [SerializeField] private List<ChestVisualBinding> _chestBindings;
        [SerializeField] private Animator _animator;
        [SerializeField] private RectTransform _tweenObject;
        [SerializeField] private RectTransform _tweenTarget;
        [SerializeField] private float _phase1Duration;
        [SerializeField] private float _phase2Duration;
        [SerializeField] private float _tweenDuration;
        private bool _isAnimationActive;

        /// <summary>
        /// Every binding is shown only if its type matches; a type with no binding hides all
        /// chests.
        /// </summary>
        public void SetChestType(GalleryM3ChestTypes chestTypes)
        {
            foreach (var binding in _chestBindings)
            {
                binding.GameObject.SetActive(binding.Chest == chestTypes);
                binding.GameObjectSecondary.SetActive(binding.Chest == chestTypes);
            }
        }

        public void ActivateAnimation()
        {
            _animator.CrossFade("gallery_rewards_close_fly", 0);
            StartCoroutine(AnimationCoroutine());
        }

        private System.Collections.IEnumerator AnimationCoroutine()
        {
            _isAnimationActive = true;
            yield return new WaitForSeconds(_phase1Duration);
            _tweenObject.DOLocalMove(_tweenTarget.localPosition, _tweenDuration);
            yield return new WaitForSeconds(_phase2Duration);
            _isAnimationActive = false;
        }

        public bool IsAnimationActive() => _isAnimationActive;
    }
}
