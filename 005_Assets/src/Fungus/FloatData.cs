using UnityEngine;
using UnityEngine.Serialization;

namespace Fungus
{
    /// <summary>
    /// Container for a float variable reference or constant value.
    /// </summary>
    [System.Serializable]
    public struct FloatData
    {
        [SerializeField]
        [VariableProperty("<Value>", typeof(FloatVariable))]
        public FloatVariable floatRef;

        [SerializeField]
        public float floatVal;

        /// <summary>
        /// Returns the value of the variable if the ref is set, otherwise returns the constant value.
        /// </summary>
        public static implicit operator float(FloatData floatData)
        {
            return floatData.Value;
        }

        public float Value
        {
            get 
            { 
                // A linked variable always wins; floatVal is then ignored even if it was set.
                return (floatRef == null) ? floatVal : floatRef.Value; 
            }
            set 
            {
                // When linked, writes go to the shared variable rather than the constant.
                if (floatRef == null)
                {
                    floatVal = value;
                }
                else
                {
                    floatRef.Value = value;
                }
            }
        }

        /// <summary>
        /// Shows the variable key when linked, otherwise the constant. float.ToString follows the
        /// current culture, so 1.5 may appear as "1,5".
        /// </summary>
        public string GetDescription()
        {
            if (floatRef == null)
            {
                return floatVal.ToString();
            }
            else
            {
                return floatRef.Key;
            }
        }

        public FloatData(float v)
        {
            floatVal = v;
            floatRef = null;
        }
    }
}
