/*
 * Holds one effect type's pool settings: the type, an initial count, cached effects and item-type
 * requirements. After Unity deserializes it, the requirement item types are turned into their enum
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    [Serializable]
    public sealed class EffectsPoolData : IPoolData, ISerializationCallbackReceiver
    {
        [SerializeField] private TypeOfEffect typeEffect;

        [SerializeField] private int initialCount;

        [SerializeField] private List<CachedEffect> _cachedEffects;

        [SerializeField] private List<ItemType> _requirements;

        /// <summary>
        /// The type is exposed as an int for the pool interface, and EffectsPoolConfig casts it
        /// back to TypeOfEffect.
        /// </summary>
        public int GetDataType()
        {
            return (int) typeEffect;
        }

        public int GetInitialCount()
        {
            return initialCount;
        }

        public List<CachedEffect> CachedEffects
        {
            get { return _cachedEffects; }
        }

        /// <summary>
        /// Null until OnAfterDeserialize runs; the private setter means only this class fills it.
        /// </summary>
        public List<string> Requirements { get; private set; }

        public void OnBeforeSerialize()
        {
           
        }

        public void OnAfterDeserialize()
        {
            Requirements = _requirements.Select(r => r.ToString()).ToList();
        }
    }
}
