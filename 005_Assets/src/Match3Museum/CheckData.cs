using System;
using System.Globalization;
using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// One configured condition: the check's name, the value it is held against, the compare (a
    /// Fungus.CompareOperator name, Equals when empty), and for a list value the selection ("any",
    /// otherwise every entry must hold). Whole numbers that fit in an int are kept as int.
    /// </summary>
    [Serializable]
    public class CheckData : ISerializableToRepository
    {
        public string name;
        public string compare;
        public string selection;
        public string valueType;

        private object _value;

        public object value
        {
            get { return _value; }
            set { _value = value is long && (long) value >= int.MinValue && (long) value <= int.MaxValue ? (int) (long) value : value; }
        }

        public int IntValue => (int) CastToDouble(value);

        /// <summary>
        /// Numbers as they are, true as 1 and false as 0, text as the number it spells; anything else
        /// is 0.
        /// </summary>
        public static double CastToDouble(object value)
        {
            if (value is bool)
            {
                return (bool) value ? 1 : 0;
            }
            var text = value as string;
            if (text != null)
            {
                double parsed;
                bool flag;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
                {
                    return parsed;
                }
                return bool.TryParse(text, out flag) && flag ? 1 : 0;
            }
            if (value is IConvertible && value.GetType().IsPrimitive)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            return 0;
        }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("name", name);
            dic.Put("compare", compare);
            dic.Put("selection", selection);
            dic.Put("valueType", valueType);
            dic.GetRawDictionary()["value"] = value;
        }

        /// <summary>
        /// Fails without a name.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            name = dic.Get("name", (string) null);
            compare = dic.Get("compare", string.Empty);
            selection = dic.Get("selection", string.Empty);
            valueType = dic.Get("valueType", string.Empty);
            object raw;
            value = dic.GetRawDictionary().TryGetValue("value", out raw) ? raw : null;
            return name != null;
        }
    }
}
