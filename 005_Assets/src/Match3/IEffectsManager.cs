using System;
using Common;
using UnityEngine;

namespace Match3
{
    public interface IEffectsManager
    {
        event EventHandler<EventArgsGeneric<ISlot, TypeOfEffect, object>> PlayEffectFinish;

        IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> PoolEffects { get; }
        /// <summary>
        /// While disabled (from the win until the next level) no effect plays.
        /// </summary>
        void Disable();

        void Enable();

        IEffect PlayEffect(ISlot slot, TypeOfEffect typeOfEffect, Vector3 offset, object data);
    }
}
