/*
 * Serializable inspector data for an idle action: an identifier, an animations tag, animation
 * names and a period, readable from code but not settable.
 */
using System;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class IdleActionInfo
    {
        [SerializeField]
        private string _uniqueId;
        [SerializeField]
        private string _animationsTag;
        /// <summary>
        /// The getter returns the array itself, so callers share and can change the serialized
        /// elements.
        /// </summary>
        [SerializeField]
        private string[] _animations;
        [SerializeField]
        private float _period;

        public string UniqueId
        {
            get { return _uniqueId; }
        }

        public string AnimationsTag
        {
            get { return _animationsTag; }
        }

        public string[] Animations
        {
            get { return _animations; }
        }

        public float Period
        {
            get { return _period; }
        }
    }
}
