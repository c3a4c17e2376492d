/*
 * Shows a pooled effect at the slot, turned to a direction passed in Data, and waits its duration
 * before returning it to the pool.
 */
using System.Collections;
using UnityEngine;

namespace Match3
{
    public class EffectDoubleExplosion : M3Effect
    {
        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();

            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            _activeEffect.GameObject.transform.position = this.Slot.Position;
            // Data must hold a boxed bool; true turns the effect 90 degrees about z, and false
            // leaves it unrotated.
            var horizontal = (bool) Data;
            _activeEffect.GameObject.transform.localRotation = Quaternion.Euler(0f, 0f, horizontal ? 90:0);
            _activeEffect.Activate();
            
            var time = _activeEffect.GetDuration();

            yield return new WaitForSeconds(time);
            _activeEffect.Deactivate();
            
            PoolEffects.ReturnItem(TypeOfEffect,_activeEffect);

            OnPlayFinish();
        }
    }
}
