/*
 * Holds one character group's AI settings as a Unity asset, loaded from Resources by group name or
 * filled from a parsed JSON dictionary.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class CharacterModelAI : ScriptableObject
{
    [SerializeField]
    public TypeOfGroupCharacter group;
    [SerializeField]
    public TypeOfGoalSelector typeGoalSelector;
    [SerializeField] 
    public bool alwaysInside;
    [SerializeField] 
    public bool hasCollider;

    /// <summary>
    /// Loads the asset at configs/CharactersAI/ plus the enum name; the cast throws if the object
    /// found there is of another type.
    /// </summary>
    internal static CharacterModelAI GetModelAI(TypeOfGroupCharacter tp)
    {
        string name = "configs/CharactersAI/" + tp.ToString();
        CharacterModelAI model = (CharacterModelAI)Resources.Load(name);
        return model;
    }

    public void FromJson(Dictionary<string, object> dic)
    {
        typeGoalSelector = (TypeOfGoalSelector)ParseUtils.Parse("typeGoalSelector", dic, 0);
        // The group is read from the key aiType, not from a key named group.
        group = (TypeOfGroupCharacter)ParseUtils.Parse("aiType", dic, 0);
    }
}
