/*
 * Serializable character data: a name, a male flag and a tooltip offset.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


[Serializable]
public class CharacterModel {
    [SerializeField] public string   characterName;
    [SerializeField] public bool     Male;
    [SerializeField] public Vector3  toolTipOffset;
    
}
