using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Per character, its idles: the idle's id, the seconds at rest before it plays and the
    /// animations it picks from.
    /// </summary>
    public class CharactersIdleAnimationsConfig : ScriptableObject, ICharactersIdleAnimationsConfig
    {
        [SerializeField] private CharacterIdles[] _characters = new CharacterIdles[0];

        public List<IdleAnimationsInfo> GetIdleAnimations(string characterName)
        {
            return _characters.Where(c => c.characterName == characterName).SelectMany(c => c.idles)
                .Select(i => new IdleAnimationsInfo(i.uniqueId, i.period, i.animationsIds)).ToList();
        }

        [Serializable]
        public class CharacterIdles
        {
            public string characterName;
            public IdleData[] idles = new IdleData[0];
        }

        [Serializable]
        public class IdleData
        {
            public string uniqueId;
            public float period;
            public string[] animationsIds = new string[0];
        }
    }
}
