// Stand-in for Zenject's TypeValuePair and InjectUtil, and ModestTree's TypeExtensions (outside library).
using System;
using System.Linq;

namespace Zenject
{
    public class TypeValuePair
    {
        public Type Type;
        public object Value;

        public TypeValuePair(Type type, object value)
        {
            Type = type;
            Value = value;
        }
    }

    public static class InjectUtil
    {
        public static TypeValuePair CreateTypePair<T>(T value)
        {
            return new TypeValuePair(typeof(T), value);
        }
    }
}

namespace ModestTree
{
    public static class TypeExtensions
    {
        public static string PrettyName(this Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType().PrettyName() + "[]";
            }
            var tick = type.Name.IndexOf('`');
            if (!type.IsGenericType || tick < 0)
            {
                return type.Name;
            }
            return type.Name.Substring(0, tick) + "<" + string.Join(", ", type.GetGenericArguments().Select(PrettyName)) + ">";
        }
    }
}
