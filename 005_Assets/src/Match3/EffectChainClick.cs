/*
 * Shows a pooled visual at the slot and holds it for its reported duration, then deactivates it
 * and returns it to the pool before signaling finish.
 */
using System.Collections;
using UnityEngine;

namespace Match3
{
    public class EffectChainClick : M3Effect
    {
        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();

            var dt = Time.time;

            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            _activeEffect.GameObject.transform.position = this.Slot.Position;
            _activeEffect.Activate();
            
            var time = _activeEffect.GetDuration();

            while (true)
            {
                yield return null;

                // This is the fraction of the duration elapsed: with a 0.5 s duration started at
                // 10.0, it reaches 1 on the first frame at or after 10.5.
                float tmpTime = (Time.time - dt) / time;

                if (tmpTime >= 1f)
                {
                    break;
                }
            }
            
            _activeEffect.Deactivate();
            
            PoolEffects.ReturnItem(TypeOfEffect,_activeEffect);
            
            OnPlayFinish();
        }
    }
}
