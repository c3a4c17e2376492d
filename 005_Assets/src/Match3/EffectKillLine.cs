/*
 * Shows a pooled effect at the slot for a fixed 0.1 seconds, whatever the effect's own duration,
 * then returns it to the pool.
 */
using System.Collections;
using DragonU3DSDK;
using UnityEngine;

namespace Match3
{
    public class EffectKillLine : M3Effect
    {
        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();

            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            // When the pool gives back null, the visual is skipped, but start and finish still
            // fire.
            if (_activeEffect != null)
            {
                _activeEffect.GameObject.transform.position = Slot.Position;
                _activeEffect.Activate();
                var time = 0.1f;
                yield return new WaitForSeconds(time);
                _activeEffect.Deactivate();

                PoolEffects.ReturnItem(TypeOfEffect, _activeEffect);
            }
            OnPlayFinish();
        }
    }
}
