/*
 * A serializable inspector entry that pairs a MinLevel/MaxLevel level range with a background id,
 * which is exposed read-only through properties.
 */
using System;
using UnityEngine;

namespace Common.M3Backgrounds
{
    [Serializable]
    public struct StoryM3BackgroundImpactConfigUnit
    {
        [SerializeField] private int _minLevel;
        [SerializeField] private int _maxLevel;

        [SerializeField] private string _backgroundId;

        public int MinLevel => _minLevel;
        public int MaxLevel => _maxLevel;
        public string BackgroundId => _backgroundId;
    }
}
