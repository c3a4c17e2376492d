/*
 * Runs as a coroutine that takes an effect object from the pool and places it on the slot. It
 * polls once per frame until the effect's duration has elapsed, then releases the object and
 * signals finish.
 */
using System.Collections;
using UnityEngine;

namespace Match3
{
    public class EffectChainDestroy : M3Effect
    {
        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();

            var dt = Time.time;

            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            _activeEffect.GameObject.transform.position = Slot.Position;
            _activeEffect.Activate();
            
            var time = _activeEffect.GetDuration();

            while (true)
            {
                // Yielding first makes at least one frame pass before elapsed time is checked.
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
