using UnityEngine;
using UnityEngine.Serialization;

namespace Fungus
{
    /// <summary>
    /// Container for a integer variable reference or constant value.
    /// </summary>
    [System.Serializable]
    public struct IntegerData
    {
        [SerializeField]
        [VariableProperty("<Value>", typeof(IntegerVariable))]
        public IntegerVariable integerRef;

        [SerializeField]
        public int integerVal;

        /// <summary>
        /// Returns the value of the variable if the ref is set, otherwise returns the constant value.
        /// </summary>
        public static implicit operator int(IntegerData integerData)
        {
            return integerData.Value;
        }

        public int Value
        {
            get 
            { 
                // A linked variable always wins; integerVal is then ignored even if it was set.
                return (integerRef == null) ? integerVal : integerRef.Value; 
            }
            set 
            {
                // When linked, writes go to the shared variable, so every holder of that variable
                // sees the change and the constant stays untouched.
                if (integerRef == null)
                {
                    integerVal = value;
                }
                else
                {
                    integerRef.Value = value;
                }
            }
        }

        /// <summary>
        /// Shows the variable key when linked, otherwise the constant, e.g. 42 gives "42".
        /// </summary>
        public string GetDescription()
        {
            if (integerRef == null)
            {
                return integerVal.ToString();
            }
            else
            {
                return integerRef.Key;
            }
        }

        /// <summary>
        /// Builds a constant-only holder with no variable link.
        /// </summary>
        public IntegerData(int v)
        {
            integerVal = v;
            integerRef = null;
        }
    }
}
