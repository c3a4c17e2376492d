/*
 * Each reader first checks for a null dictionary or a missing key, then hands the raw value to
 * TryConvert. TryConvert tries a direct cast, then enum parsing, string formatting and an
 * IConvertible change of type, all with the invariant culture. The list and repository readers
 * build on these. The serialize helpers write lists of raw dictionaries or serialized values back
 * under a key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.scripts.Common;
using Match3Museum;

namespace Common
{
    /// <summary>
    /// Reads typed values out of the loosely typed dictionaries that JSON and saves give; a missing
    /// key or a value that does not convert gives the default.
    /// </summary>
    public static class ParseUtils
    {
        public static T Parse<T>(string key, Dictionary<string, object> dic, T defaultValue)
        {
            object value;
            // A null key gives the default instead of making TryGetValue throw.
            if (dic == null || key == null || !dic.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return Convert(value, defaultValue);
        }

        public static T ParseEnum<T>(string key, Dictionary<string, object> dic, T defaultValue)
        {
            object value;
            if (dic == null || !dic.TryGetValue(key, out value) || value == null)
            {
                return defaultValue;
            }
            // Strings parse by member name ignoring case, e.g. "match3" gives LoaderMode.Match3.
            // Other values are turned into a 64-bit number and mapped to the enum by value, so a
            // number with no member, such as 7, is kept as it is. Any exception gives the default.
            try
            {
                var text = value as string;
                var parsed = text != null
                    ? Enum.Parse(typeof(T), text, true)
                    : Enum.ToObject(typeof(T), System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
                return (T) parsed;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static List<T> ParseList<T>(string key, Dictionary<string, object> dic, List<T> defaultValue)
        {
            object value;
            if (dic == null || key == null || !dic.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return ParseList(value, defaultValue);
        }

        public static List<T> ParseList<T>(object value, List<T> defaultValue)
        {
            var items = value as System.Collections.IEnumerable;
            // A string enumerates as chars, but it counts as no list and gives the default.
            if (items == null || value is string)
            {
                return defaultValue;
            }
            var list = new List<T>();
            foreach (var item in items)
            {
                // One item that does not convert makes the whole result the default, not a shorter
                // list. For List<int>, [1, "2"] gives [1, 2], while [1, "x"] gives defaultValue.
                if (!TryConvert(item, out T converted))
                {
                    return defaultValue;
                }
                list.Add(converted);
            }
            return list;
        }

        public static List<IDataRepository> ParseRepositoriesList(List<object> list)
        {
            var result = new List<IDataRepository>();
            // A null list gives an empty result; items that are not dictionaries are skipped.
            if (list == null)
            {
                return result;
            }
            foreach (var item in list)
            {
                var dictionary = item as Dictionary<string, object>;
                if (dictionary != null)
                {
                    result.Add(dictionary.ToRepository());
                }
            }
            return result;
        }

        public static List<T> ParseRepositoriesList<T>(List<object> list) where T : ISerializableToRepository, new()
        {
            var result = new List<T>();
            foreach (var repository in ParseRepositoriesList(list))
            {
                var item = new T();
                // Items whose DeSerialize returns false are left out.
                if (item.DeSerialize(repository))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        public static List<T> ParseRepositoriesList<T>(string key, Dictionary<string, object> dic) where T : ISerializableToRepository, new()
        {
            // A missing key reads as an empty list, so the result is empty rather than null.
            return ParseRepositoriesList<T>(ParseList(key, dic, new List<object>()));
        }

        public static void SerializeRepositoriesList<T>(string key, Dictionary<string, object> dic, IEnumerable<T> value) where T : ISerializableToRepository
        {
            // Dictionary.Add throws if the key is already present; SerializeArray does the same.
            dic.Add(key, value.Select(v => (object) v.Serialize().GetRawDictionary()).ToList());
        }

        public static void SerializeArray<T>(string key, Dictionary<string, object> dic, IEnumerable<T> value) where T : IDataSerializable
        {
            dic.Add(key, value.Select(v => (object) v.Serialize()).ToList());
        }

        public static List<T> ParseSerializeArray<T>(string key, Dictionary<string, object> dic) where T : IDataSerializable, new()
        {
            var result = new List<T>();
            foreach (var item in ParseList(key, dic, new List<object>()))
            {
                var dictionary = item as Dictionary<string, object>;
                // Non-dictionary items are skipped; DeSerialize's outcome is not checked, so every
                // dictionary item is added.
                if (dictionary != null)
                {
                    var value = new T();
                    value.DeSerialize(dictionary);
                    result.Add(value);
                }
            }
            return result;
        }

        private static T Convert<T>(object value, T defaultValue)
        {
            T converted;
            return TryConvert(value, out converted) ? converted : defaultValue;
        }

        private static bool TryConvert<T>(object value, out T converted)
        {
            converted = default(T);
            if (value is T)
            {
                converted = (T) value;
                return true;
            }
            // Null converts only when T is a reference type; for value types, nullables included,
            // the conversion fails.
            if (value == null)
            {
                return !typeof(T).IsValueType;
            }
            // A nullable target converts through its underlying type, so 5L becomes int? 5.
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                if (type.IsEnum)
                {
                    converted = (T) (value is string
                        ? Enum.Parse(type, (string) value, true)
                        : Enum.ToObject(type, System.Convert.ToInt64(value, CultureInfo.InvariantCulture)));
                    return true;
                }
                // Any IConvertible value is formatted with the invariant culture, so 1.5 gives
                // "1.5" on every locale; lists and dictionaries fail.
                if (type == typeof(string))
                {
                    if (!(value is IConvertible))
                    {
                        return false;
                    }
                    converted = (T) (object) System.Convert.ToString(value, CultureInfo.InvariantCulture);
                    return true;
                }
                // Other targets go through ChangeType: "12" gives 12 and 3.0 gives 3. A bad value
                // such as "x" throws, which is caught below and reported as false.
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    converted = (T) System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
