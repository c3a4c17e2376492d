/*
 * A ScriptableObject asset that stores, per ID, an old sprite name, a new sprite name and a fill
 * amount, read by the getters through an exact ID match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RestorationCelebrationConfig : ScriptableObject, IRestorationCelebrationConfig
{
    [SerializeField]
    private List<Data> _data = new List<Data>();

    public string GetOldSpriteNameByID(string ID)
    {
        // For duplicate IDs the first entry wins. An unknown ID makes Find return null, so reading
        // the field throws NullReferenceException.
        return _data.Find(x => x.ID.Equals(ID)).OldSpriteName;
    }

    public string GetNewSpriteNameByID(string ID)
    {
        return _data.Find(x => x.ID.Equals(ID)).NewSpriteName;
    }

    public float GetFillAmountAngelByID(string ID)
    {
        return _data.Find(x => x.ID.Equals(ID)).FillAmountAngel;
    }

    [Serializable]
    public class Data
    {
        public string ID;
        public string OldSpriteName;
        public string NewSpriteName;
        public float FillAmountAngel;
    }
}
