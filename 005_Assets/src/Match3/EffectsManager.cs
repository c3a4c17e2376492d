/*
 * Plays match-3 effects. The constructor loads and initializes the effects pool config, then
 * creates one pool of effect visuals under a new Effects game object. PlayEffect creates an effect
 * object of the mapped class and relays its finish event through PlayEffectFinish. It then starts
 * the effect with the slot, offset, data, the coroutine runner and that pool. Between Disable and
 * Enable, PlayEffect creates nothing and returns null.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Plays an effect of the class its type names (a plain M3Effect for the rest) with the pooled
    /// visuals of Match3/EffectsPoolConfig, built when the game starts.
    /// </summary>
    public class EffectsManager : IEffectsManager
    {
        /// <summary>
        /// Only these types get their own class; SmallBoom, for example, is absent and so plays as
        /// a plain M3Effect. Every Kill_ type, horizontal or not, shares EffectKillLine.
        /// </summary>
        private static readonly Dictionary<TypeOfEffect, Type> EffectTypes = new Dictionary<TypeOfEffect, Type>
        {
            { TypeOfEffect.Boom, typeof(EffectBoom) },
            { TypeOfEffect.BigBoom, typeof(EffectBigBoom) },
            { TypeOfEffect.BigBadaBoom, typeof(EffectBigBadaBoom) },
            { TypeOfEffect.Lightning_effect, typeof(EffectLightning) },
            { TypeOfEffect.LightningHit, typeof(EffectLightningHit) },
            { TypeOfEffect.Kill_3, typeof(EffectKillLine) },
            { TypeOfEffect.Kill_4, typeof(EffectKillLine) },
            { TypeOfEffect.Kill_5, typeof(EffectKillLine) },
            { TypeOfEffect.Kill_6, typeof(EffectKillLine) },
            { TypeOfEffect.Kill_3_horizontal, typeof(EffectKillLine) },
            { TypeOfEffect.Kill_4_horizontal, typeof(EffectKillLine) },
            { TypeOfEffect.Kill_5_horizontal, typeof(EffectKillLine) },
            { TypeOfEffect.Kill_6_horizontal, typeof(EffectKillLine) }
        };

        private readonly IPoolManager _poolManager;
        private readonly ICoroutine _coroutine;

        public event EventHandler<EventArgsGeneric<ISlot, TypeOfEffect, object>> PlayEffectFinish;

        public EffectsManager(IPoolManager poolManager, ICoroutine coroutine)
        {
            _poolManager = poolManager;
            _coroutine = coroutine;
            // The asset must exist at this Resources path; it is initialized before being handed
            // to the pool.
            var config = Resources.Load<EffectsPoolConfig>("Match3/EffectsPoolConfig");
            config.Initialize();
            // The cast holds only if the pool manager returns an instance of the requested
            // PoolShapesManager type.
            PoolEffects = (IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder>)_poolManager.Create(
                typeof(PoolShapesManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder>), config, new GameObject("Effects").transform);
        }

        public IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> PoolEffects { get; private set; }

        /// <summary>
        /// Starts false, so effects play until Disable is called.
        /// </summary>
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
            // Callers receive null while disabled and must allow for it.
            if (_disabled)
            {
                return null;
            }
            // The effect object comes from the pool manager, not from new.
            var effect = (M3Effect)_poolManager.Create(EffectTypes.TryGetValue(typeOfEffect, out var type) ? type : typeof(M3Effect));
            // Relays the effect's own finish event with this manager as sender and the effect's
            // arguments unchanged.
            effect.PlayFihish += (sender, e) => PlayEffectFinish?.Invoke(this, e);
            effect.Play(slot, typeOfEffect, offset, data, _coroutine, PoolEffects);
            return effect;
        }
    }
}
