/*
 * A ScriptableObject that holds the inspector list of ShapePoolData and a lookup by TypeOfShape
 * built from it. Initialize has to run before GetData; until then, or for a type not in the list,
 * GetData returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

namespace Common
{
    [System.Serializable]
    public class ShapesPoolConfig : ScriptableObject, IPoolConfig<TypeOfShape, ShapePoolData>
    {
        [SerializeField] private List<ShapePoolData> _data = new List<ShapePoolData>();
        private Dictionary<TypeOfShape, ShapePoolData> _dataDic = new Dictionary<TypeOfShape, ShapePoolData>();

        public void Initialize()
        {
            _dataDic.Clear();

            for (int i = 0; i < _data.Count; i++)
            {
                ShapePoolData data = _data[i];

                // When two entries share a type, the later one in the list overwrites the earlier
                // one.
                _dataDic[(TypeOfShape) data.GetDataType()] = data;
            }
        }

        public ShapePoolData GetData(TypeOfShape type)
        {
            if (_dataDic.ContainsKey(type))
                return _dataDic[type];

            return null;
        }

        public string GetName(TypeOfShape logic)
        {
            return GetName(logic.ToString());
        }

        public string GetName(string effect)
        {
            // Square and Circle map to fixed resource names; any other name is returned unchanged,
            // so it must itself be a loadable resource name.
            switch (effect)
            {
                case "Square":
                    return "mask_square_prefab";
                case "Circle":
                    return "mask_circle_prefab";
            }

            return effect.ToString();
        }

        public void UpdateFromInspector()
        {
        }
    }
}
