/*
 * Displays a pooled effect at the slot position for the length the effect reports, checking
 * elapsed time once per frame, then puts it back in the pool.
 */
using System.Collections;
using UnityEngine;

namespace Match3
{
    public class EffectChestClick : M3Effect
    {
        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();

            var dt = Time.time;

            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            _activeEffect.GameObject.transform.position = Slot.Position;
            _activeEffect.Activate();
            // The loop below exits once elapsed time divided by this duration is at least 1.
            var time = _activeEffect.GetDuration();

            while (true)
            {
                yield return null;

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
