/*
 * Holds the spawn data for one flowchart character. Name and prefab are fixed when it is built,
 * while point, direction, idle state, scale and speed stay public so later story commands can
 * update them in place.
 */
#pragma warning disable 0649
using DG.Tweening;
using UnityEngine;


namespace Common
{
    public class FlowchartCharacterInfo
    {
        private readonly string _characterName;
        private readonly string _prefabName;
        public string PointName;
        public CharacterDirection Direction;
        public string IdleStateKey;
        public float Scale;
        public float Speed;


        public FlowchartCharacterInfo(string characterName, string prefabName)
        {
            _characterName = characterName;
            _prefabName = prefabName;
        }

        public string CharacterName { get { return _characterName; } }
        public string PrefabName { get { return _prefabName; } }
    }
}
