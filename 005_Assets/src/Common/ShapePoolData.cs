/*
 * A serializable config entry for one shape type and its initial pool size. GetDataType returns
 * the type as an int, which ShapesPoolConfig uses as its lookup key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public sealed class ShapePoolData : IPoolData
    {
        [SerializeField] private TypeOfShape type;
        [SerializeField] private int initialCount;

        /// <summary>
        /// These lists are not marked for serialization, so they hold only what is added to them at
        /// runtime.
        /// </summary>
        private List<CachedEffect> _cachedEffects = new List<CachedEffect>();
        private List<string> _requirements = new List<string>();

        public int GetDataType()
        {
            return (int) type;
        }

        public int GetInitialCount()
        {
            return initialCount;
        }

        public List<CachedEffect> CachedEffects
        {
            get { return _cachedEffects; }
        }

        public List<string> Requirements
        {
            get { return _requirements; }
        }


        public void UpdateFromInspector(TypeOfShape key, int count)
        {
        }
    }
}
