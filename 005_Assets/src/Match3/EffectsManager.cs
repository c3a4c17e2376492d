using System;
using Common;
using UnityEngine;

namespace Match3
{
    public class EffectsManager : IEffectsManager
    {
        private readonly IPoolManager _poolManager;
        private readonly ICoroutine _coroutine;

        public event EventHandler<EventArgsGeneric<ISlot, TypeOfEffect, object>> PlayEffectFinish;

        public EffectsManager(IPoolManager poolManager, ICoroutine coroutine)
        {
            _poolManager = poolManager;
            _coroutine = coroutine;
        }

        private bool _disabled;

        public void Disable()
        {
            _disabled = true;
        }

        public void Enable()
        {
            _disabled = false;
        }

        public IEffect PlayEffect(ISlot slot, TypeOfEffect typeOfEffect, Vector3 offset, object data)
        {
            if (_disabled)
            {
                return null;
            }
            var effect = _poolManager.Create<M3Effect>();
            effect.PlayFinish += (sender, e) => PlayEffectFinish?.Invoke(this, new EventArgsGeneric<ISlot, TypeOfEffect, object>(slot, typeOfEffect, data));
            _coroutine.StartCoroutine(effect.Play(slot, typeOfEffect));
            return effect;
        }
    }
}
