/*
 * While the component is enabled, fires the animator's quest-item trigger in a loop: first after a
 * random 1 to 2 second delay, then every 3 to 4 seconds.
 */
using System.Collections;
using UnityEngine;

namespace Match3
{
    public class ItemVisualWeightAnimator : MonoBehaviour
    {
        [SerializeField] private Animator _animator;

        private Coroutine _coroutine;

        private void OnEnable()
        {
            _coroutine = StartCoroutine(PlayAnimation());
        }

        private void OnDisable()
        {
            // Stops the loop started in OnEnable. Re-enabling starts a new loop with a fresh
            // initial delay.
            StopCoroutine(_coroutine);
        }

        private IEnumerator PlayAnimation()
        {
            yield return new WaitForSeconds(Random.Range(1, 2f));
            while (true)
            {
                _animator.SetTrigger("do_quest_item");
                yield return new WaitForSeconds(Random.Range(3, 4f));
            }
        }
    }
}
