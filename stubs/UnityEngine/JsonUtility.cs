// Stand-in for UnityEngine's JsonUtility (Unity engine, not rebuilt): the one JSON <-> serialized-fields mapping, also used by Resources.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private const int MaxDepth = 10;
        private static readonly JsonSerializerOptions s_StringOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        public static string ToJson(object obj) => ToJson(obj, false);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null || obj.GetType().IsPrimitive || obj.GetType().IsEnum || obj is string || obj is IList)
            {
                return obj == null ? "" : "{}";
            }
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                WriteObject(writer, obj, 0);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static object FromJson(string json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            object target = string.IsNullOrEmpty(json) && !type.IsValueType ? null : Create(type);
            FromJsonOverwrite(json, target ?? new object());
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            if (!string.IsNullOrEmpty(json))
            {
                using (JsonDocument doc = Parse(json))
                {
                    Populate(doc.RootElement, objectToOverwrite, 0);
                }
            }
        }

        internal static JsonDocument Parse(string json)
        {
            try
            {
                return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        // Unity's field set: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type; base class fields first.
        private static FieldInfo[] Fields(Type type) => s_Fields.GetOrAdd(type, t =>
        {
            var chain = new List<Type>();
            for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
            {
                chain.Insert(0, c);
            }
            return chain.SelectMany(c => c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType, true)).ToArray();
        });

        private static Type ListElement(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        private static Type ElementOf(Type type) => type.IsArray && type.GetArrayRank() == 1 ? type.GetElementType() : ListElement(type);

        private static bool IsSerializable(Type type, bool allowCollections)
        {
            // Here decimal counts as serializable and is written and read as a number. Unity's
            // serializer does not serialize decimal fields, so Unity's JsonUtility leaves them
            // out.
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || type == typeof(decimal) || typeof(Object).IsAssignableFrom(type))
            {
                return type != typeof(IntPtr) && type != typeof(UIntPtr);
            }
            if (ElementOf(type) != null)
            {
                return allowCollections && IsSerializable(ElementOf(type), false);
            }
            return !type.IsArray && !type.IsAbstract && !type.IsInterface && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericTypeDefinition
                && type.IsDefined(typeof(SerializableAttribute), false) && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        private static object Create(Type type)
        {
            bool hasCtor = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            return hasCtor ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj, int depth)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            writer.WriteStartObject();
            foreach (FieldInfo f in depth <= MaxDepth ? Fields(obj.GetType()) : new FieldInfo[0])
            {
                writer.WritePropertyName(f.Name);
                WriteValue(writer, f.GetValue(obj), f.FieldType, depth + 1);
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, object value, Type type, int depth)
        {
            if (type == typeof(string) || type == typeof(bool))
            {
                writer.WriteRawValue(type == typeof(bool) ? ((bool)value ? "true" : "false") : JsonSerializer.Serialize((string)value ?? "", s_StringOptions));
            }
            else if (type.IsPrimitive || type.IsEnum || type == typeof(decimal))
            {
                string text = type.IsEnum ? Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture) : type == typeof(char) ? ((int)(char)value).ToString() : Convert.ToString(value, CultureInfo.InvariantCulture);
                bool finite = !(value is float f && !float.IsFinite(f)) && !(value is double d && !double.IsFinite(d));
                writer.WriteRawValue(finite ? (type == typeof(float) ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : text) : "\"" + text + "\"");
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", value is Object o && o ? o.GetInstanceID() : 0);
                writer.WriteEndObject();
            }
            else if (ElementOf(type) != null)
            {
                writer.WriteStartArray();
                foreach (object item in (IList)value ?? new object[0])
                {
                    WriteValue(writer, item, ElementOf(type), depth);
                }
                writer.WriteEndArray();
            }
            else
            {
                WriteObject(writer, value ?? Create(type), depth);
            }
        }

        // On a JSON prefab the owner is the object whose component is read: an object reference given as {"Namespace.Component": {fields}, ...}
        // is the blank child the field names (made when the field is empty), carrying those components; one given as "a/b" is the owner's
        // child at that path (its component of the field's type).
        internal static void Populate(JsonElement json, object target, int depth, GameObject owner = null)
        {
            if (json.ValueKind != JsonValueKind.Object)
            {
                return;
            }
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                foreach (string key in new[] { f.Name }.Concat(f.GetCustomAttributes<FormerlySerializedAsAttribute>(false).Select(a => a.oldName)))
                {
                    if (json.TryGetProperty(key, out JsonElement value))
                    {
                        f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target), depth + 1, owner, f.Name));
                        break;
                    }
                }
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        // Missing, null or mistyped values keep the field's current value; enums accept names or numbers.
        private static object ReadValue(JsonElement json, Type type, object current, int depth, GameObject owner = null, string name = null)
        {
            JsonValueKind kind = json.ValueKind;
            if (owner != null && kind == JsonValueKind.Object && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                return ReadChild(json, type, current as Object, depth, owner, name);
            }
            if (owner != null && kind == JsonValueKind.String && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                Transform child = owner.transform.Find(json.GetString());
                return child == null ? current : type == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(type);
            }
            if (kind == JsonValueKind.Null || typeof(Object).IsAssignableFrom(type))
            {
                return current;
            }
            try
            {
                string text = kind == JsonValueKind.String ? json.GetString() : json.GetRawText();
                if (type == typeof(string) || type == typeof(bool) || type == typeof(char))
                {
                    return type == typeof(string) ? text
                        : type == typeof(char) ? (kind == JsonValueKind.Number ? (char)json.GetInt32() : text[0])
                        : (object)(kind == JsonValueKind.Number ? json.GetDouble() != 0 : bool.Parse(text));
                }
                if (type.IsEnum)
                {
                    return kind == JsonValueKind.Number ? Enum.ToObject(type, json.GetInt64()) : Enum.Parse(type, text, true);
                }
                if (type.IsPrimitive || type == typeof(decimal))
                {
                    bool integral = type != typeof(float) && type != typeof(double) && type != typeof(decimal);
                    return integral && type != typeof(ulong) && !long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)
                        ? Convert.ChangeType((long)double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture)
                        : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                }
                if (ElementOf(type) != null)
                {
                    Type element = ElementOf(type);
                    object[] items = json.EnumerateArray().Select(item => ReadValue(item, element, element.IsValueType ? Activator.CreateInstance(element) : element == typeof(string) ? "" : null, depth, owner, name)).ToArray();
                    Array array = Array.CreateInstance(element, items.Length);
                    Array.Copy(items, array, items.Length);
                    return type.IsArray ? array : Activator.CreateInstance(type, array);
                }
                object instance = kind == JsonValueKind.Object && depth <= MaxDepth ? current ?? Create(type) : current;
                if (instance != null && kind == JsonValueKind.Object)
                {
                    Populate(json, instance, depth, owner);
                }
                return instance;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidOperationException || e is ArgumentException || e is InvalidCastException)
            {
                return current;
            }
        }

        private static object ReadChild(JsonElement json, Type type, Object current, int depth, GameObject owner, string name)
        {
            GameObject child = current is Component c ? c.gameObject : current as GameObject ?? BlankPrefabs.CreateChild(name, owner);
            foreach (JsonProperty component in json.EnumerateObject())
            {
                // Unity's JsonUtility has no owner mode at all. Here a component name resolves
                // only against types in the assembly that defines JsonUtility, so a namespaced
                // name from any other assembly throws ArgumentException.
                Type componentType = typeof(JsonUtility).Assembly.GetType(component.Name) ?? throw new ArgumentException("no component type " + component.Name);
                Populate(component.Value, child.GetComponent(componentType) ?? child.AddComponent(componentType), depth, child);
            }
            return type == typeof(GameObject) ? child : (object)child.GetComponent(type);
        }
    }
}
