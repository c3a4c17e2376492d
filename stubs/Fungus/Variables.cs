// Stand-in for Fungus's variables and their attributes (the game's fork of Fungus, an outside library): a keyed value component on the flowchart that raises Changed when its value changes; boolean and integer variables compare with a CompareOperator.
using System;
using System.Collections.Generic;
using System.Globalization;
using Common;
using UnityEngine;

namespace Fungus
{
    [AttributeUsage(AttributeTargets.Class)]
    public class VariableInfoAttribute : Attribute
    {
        public VariableInfoAttribute(string category, string variableType, int order = 0)
        {
            Category = category;
            VariableType = variableType;
            Order = order;
        }

        public string Category { get; }
        public string VariableType { get; }
        public int Order { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class VariablePropertyAttribute : PropertyAttribute
    {
        public VariablePropertyAttribute(string defaultText, params Type[] variableTypes)
        {
            DefaultText = defaultText;
            VariableTypes = variableTypes;
        }

        public string DefaultText { get; }
        public Type[] VariableTypes { get; }
    }

    public abstract class VariableBase : MonoBehaviour
    {
        [SerializeField] protected string key = string.Empty;

        public string Key { get { return key; } set { key = value; } }

        /// <summary>
        /// Reads the value back from the text its ToString gives (values of convertible types only).
        /// </summary>
        public abstract void Parse(string text);
    }

    public abstract class VariableBase<T> : VariableBase
    {
        [SerializeField] protected T value;

        public event EventHandler<EventArgsGeneric<T>> Changed;

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    return;
                }
                this.value = value;
                Changed?.Invoke(this, new EventArgsGeneric<T>(value));
            }
        }

        public override string ToString()
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public override void Parse(string text)
        {
            if (typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        protected bool Compare(CompareOperator compareOperator, int order)
        {
            switch (compareOperator)
            {
                case CompareOperator.Equals: return order == 0;
                case CompareOperator.NotEquals: return order != 0;
                case CompareOperator.LessThan: return order < 0;
                case CompareOperator.GreaterThan: return order > 0;
                case CompareOperator.LessThanOrEquals: return order <= 0;
                default: return order >= 0;
            }
        }
    }

    [VariableInfo("", "Boolean")]
    public class BooleanVariable : VariableBase<bool>
    {
        public bool Evaluate(CompareOperator compareOperator, bool booleanValue)
        {
            return (compareOperator == CompareOperator.Equals || compareOperator == CompareOperator.NotEquals) && Compare(compareOperator, Value.CompareTo(booleanValue));
        }
    }

    [VariableInfo("", "Integer")]
    public class IntegerVariable : VariableBase<int>
    {
        public bool Evaluate(CompareOperator compareOperator, int integerValue)
        {
            return Compare(compareOperator, Value.CompareTo(integerValue));
        }
    }

    [VariableInfo("", "Float")]
    public class FloatVariable : VariableBase<float>
    {
    }
}
