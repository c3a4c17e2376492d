using System;
using System.Collections;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// An effect played on a slot, with the data it was asked for; the base shows nothing of its
    /// own and finishes on the next frame. Subclasses show a visual taken from PoolEffects.
    /// </summary>
    public class M3Effect : IEffect
    {
        private ICoroutine _coroutine;

        public event EventHandler<EventArgsGeneric<ISlot, TypeOfEffect, object>> PlayFihish;

        public ISlot Slot { get; private set; }

        public TypeOfEffect TypeOfEffect { get; private set; }

        public object Data { get; private set; }

        public Vector3 Offset { get; protected set; }

        public IActiveEffect ActiveEffect { get; protected set; }

        protected IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> PoolEffects { get; private set; }

        public void Play(ISlot slot, TypeOfEffect typeOfEffect, Vector3 offset, object data, ICoroutine coroutine,
            IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> poolEffects)
        {
            Slot = slot;
            TypeOfEffect = typeOfEffect;
            Offset = offset;
            Data = data;
            _coroutine = coroutine;
            PoolEffects = poolEffects;
            PlayInternal();
        }

        protected virtual void PlayInternal()
        {
            _coroutine.StartCoroutine(PlayEffectFromPrefab());
        }

        protected virtual IEnumerator PlayEffectFromPrefab()
        {
            OnPlayStart();
            yield return null;
            OnPlayFinish();
        }

        protected void OnPlayStart()
        {
        }

        protected void OnPlayFinish()
        {
            PlayFihish?.Invoke(this, new EventArgsGeneric<ISlot, TypeOfEffect, object>(Slot, TypeOfEffect, Data));
        }
    }
}
