/*
 * Unity-serialized config for one floor's levels: the floor number, the level count, the name
 * prefix for level assets, and the chain types of the floor's main and random level chains. The
 * private serialized fields are filled from Unity data and are read only through getters. The
 * gallery chain adapters use LevelsCount both as the main chain's length and as the random pick
 * range.
 */
using System;
using Assets.scripts.Common.Gallery.Configs;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery
{
    [Serializable]
    public class GalleryFloorLevelsData
    {
        [SerializeField]
        private int _floor;
        [SerializeField]
        private LevelChainType _mainLevelChainType;
        [SerializeField]
        private LevelChainType _randomLevelChainType;
        [SerializeField]
        private int _levelsCount;
        [SerializeField]
        private string _levelsPrefix;

        public int Floor { get { return _floor; } }
        public LevelChainType MainLevelChainType { get { return _mainLevelChainType; } }
        public LevelChainType RandomLevelChainType { get { return _randomLevelChainType; } }
        public int LevelsCount { get { return _levelsCount; } }
        public string LevelsPrefix { get { return _levelsPrefix; } } 
    }
}
