using UnityEngine;
using UnityEngine.Serialization;

namespace Fungus
{
    /// <summary>
    /// Container for a boolean variable reference or constant value.
    /// </summary>
    [System.Serializable]
    public struct BooleanData
    {
        [SerializeField]
        [VariableProperty("<Value>", typeof(BooleanVariable))]
        public BooleanVariable booleanRef;

        [SerializeField]
        public bool booleanVal;

        /// <summary>
        /// Returns the value of the variable if the ref is set, otherwise returns the constant value.
        /// </summary>
        public static implicit operator bool(BooleanData booleanData)
        {
            return booleanData.Value;
        }

        public bool Value
        {
            get 
            { 
                // A linked variable always wins; booleanVal is then ignored even if it was set.
                return (booleanRef == null) ? booleanVal : booleanRef.Value; 
            }
            set 
            {
                // When linked, writes go to the shared variable, so every holder of that variable
                // sees the change and the constant stays untouched.
                if (booleanRef == null)
                {
                    booleanVal = value;
                }
                else
                {
                    booleanRef.Value = value;
                }
            }
        }

        /// <summary>
        /// Shows the variable key when linked, otherwise the constant, e.g. "True".
        /// </summary>
        public string GetDescription()
        {
            if (booleanRef == null)
            {
                return booleanVal.ToString();
            }
            else
            {
                return booleanRef.Key;
            }
        }

        /// <summary>
        /// Builds a constant-only holder with no variable link.
        /// </summary>
        public BooleanData(bool v)
        {
            booleanVal = v;
            booleanRef = null;
        }
    }
}
