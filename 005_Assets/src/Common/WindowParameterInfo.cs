/*
 * Serializable pair of a parameter type and a string value, filled by Unity's serializer through
 * the private fields and exposed read-only through the Type and Value properties.
 */
#region

using System;
using UnityEngine;

#endregion

namespace Common
{
    [Serializable]
    public class WindowParameterInfo
    {
        [SerializeField]
        private TypeOfParam _type;
        [SerializeField]
        private string _value;

        public TypeOfParam Type
        {
            get
            {
                return _type;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }
    }
}
