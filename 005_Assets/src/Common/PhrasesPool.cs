/*
 * Defines the phrase pool type enum, the per-type inspector data and a ScriptableObject config
 * that pool managers query for initial counts and resource names. The config keeps its serialized
 * list plus a lookup dictionary. Initialize must run before GetData, because until then the
 * dictionary is empty and every lookup returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public enum TypeOfPhrase
{
    Undefined = 0,
    Standart = 1,
}

namespace Common
{
    [System.Serializable]
    public sealed class PhrasesPoolData : IPoolData
    {
        #region Methods:Public
        [SerializeField]
        private TypeOfPhrase type;

        [SerializeField]
        private int initialCount;

        public int GetDataType()
        {
            // Returned as int to fit IPoolData; PhrasesPoolConfig casts it back to TypeOfPhrase.
            return (int)type;
        }

        public int GetInitialCount()
        {
            return initialCount;
        }

        public void UpdateFromInspector( TypeOfPhrase key, int count )
        {
        }
        #endregion
    }


    [System.Serializable]
    public class PhrasesPoolConfig : ScriptableObject, IPoolConfig<TypeOfPhrase, PhrasesPoolData>
    {
        #region Fields
        [SerializeField]
        private List<PhrasesPoolData> _data = new List<PhrasesPoolData>();

        private Dictionary<TypeOfPhrase, PhrasesPoolData> _dataDic = new Dictionary<TypeOfPhrase, PhrasesPoolData>();
        #endregion Fields


        #region Methods:Public
        public void Initialize()
        {
            _dataDic.Clear();

            for( int i = 0; i < _data.Count; ++i )
            {
                PhrasesPoolData poolData = _data[i];

                // Indexer assignment means a later entry with the same type replaces an earlier
                // one instead of throwing.
                _dataDic[(TypeOfPhrase)poolData.GetDataType()] = poolData;
            }
        }

        public PhrasesPoolData GetData(TypeOfPhrase type)
        {
            if (_dataDic.ContainsKey(type))
            {
                return _dataDic[type];
            }
            return null;
        }

        public string GetName( TypeOfPhrase logic )
        {
            // Standart maps to the resource name CharacterTalk; any other value, such as
            // Undefined, falls back to its enum name.
            switch( logic )
            {
                case TypeOfPhrase.Standart:
                    return "CharacterTalk";

                default:
                    break;
            }

            return logic.ToString();
        }

        public void UpdateFromInspector()
        {
        }
        #endregion
    }
}
