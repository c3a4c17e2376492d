/*
 * Signals finish after the effect's wait time, while the pooled visual keeps running to its full
 * duration before going back to the pool.
 */
using System.Collections;
using UnityEngine;

namespace Match3
{
    public class EffectLightning : M3Effect
    {
        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();

            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            _activeEffect.GameObject.transform.position = Slot.Position;
            _activeEffect.Activate();

            var time = _activeEffect.GetWaitTime();
            yield return new WaitForSeconds(time);
            OnPlayFinish();
            // A wait of 0.3 and a duration of 1.0 leave 0.7 s; zero or less skips the second wait.
            var duration = _activeEffect.GetDuration() - time;
            if (duration > 0)
            {
                yield return new WaitForSeconds(duration);
            }

            _activeEffect.Deactivate();
            PoolEffects.ReturnItem(TypeOfEffect, _activeEffect);
        }
    }
}
