/*
 * Same sequence as EffectLightningHit: place a pooled effect on the slot, hold it for its wait
 * time, deactivate it, return it to the pool, then finish.
 */
using System.Collections;
using DragonU3DSDK;
using UnityEngine;

namespace Match3
{
    public class EffectLightningHitSimple : M3Effect
    {
        private ItemType _item;

        protected override IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();
            var _activeEffect = PoolEffects.GetItem(TypeOfEffect);
            _activeEffect.GameObject.transform.position = Slot.Position;
            _activeEffect.Activate();
            var time = _activeEffect.GetWaitTime();
            // Finish is signaled only after the object is back in the pool.
            yield return new WaitForSeconds(time);
            _activeEffect.Deactivate();

            PoolEffects.ReturnItem(TypeOfEffect, _activeEffect);
            OnPlayFinish();
        }
    }
}
