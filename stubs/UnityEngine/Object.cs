// Stand-in for UnityEngine's Object (Unity engine, not rebuilt): instance ids, fake-null comparison, Instantiate, Destroy and Find.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public class Object
    {
        private static int s_NextId;
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> s_RemapFields = new ConcurrentDictionary<Type, FieldInfo[]>();
        private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal int m_InstanceID = Interlocked.Increment(ref s_NextId);
        internal bool m_Destroyed;
        internal bool m_DestroyPending;
        private string m_Name = "";

        public virtual string name
        {
            get => m_Name;
            set => m_Name = value ?? "";
        }

        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => m_InstanceID;
        public override int GetHashCode() => m_InstanceID;
        public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
        public override string ToString() => IsAlive(this) ? name + " (" + GetType().FullName + ")" : "null";
        internal void SetName(string value) => m_Name = value ?? "";
        internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;
        public static bool operator ==(Object x, Object y) => IsAlive(x) && IsAlive(y) ? ReferenceEquals(x, y) : IsAlive(x) == IsAlive(y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => IsAlive(exists);

        internal virtual void DestroyInternal() => m_Destroyed = true;

        internal virtual void OnCloned()
        {
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsAlive(obj))
            {
                EngineLoop.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => EngineLoop.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object Instantiate(Object original) => Clone(original, null, true, null, default(Quaternion));
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, default(Quaternion));
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Clone(original, parent, worldPositionStays, null, default(Quaternion));
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        // Deep-clones a GameObject hierarchy (references into it are remapped to the clones), or MemberwiseClones any other Object.
        private static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion rotation)
        {
            if (!IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                Object copy = original.CloneRaw();
                copy.m_Name = original.name + "(Clone)";
                copy.OnCloned();
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = GameObject.CloneTree(source, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                RemapFields(c, map);
            }
            root.name = source.name + "(Clone)";
            Transform src = source.m_Transform, t = root.m_Transform;
            if (parent != null)
            {
                t.AttachRaw(parent);
            }
            if (position.HasValue || parent == null || worldStays)
            {
                t.position = position ?? src.position;
                t.rotation = position.HasValue ? rotation : src.rotation;
            }
            EngineLoop.RefreshTree(root);
            return map[original];
        }

        internal Object CloneRaw()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = Interlocked.Increment(ref s_NextId);
            copy.m_DestroyPending = false;
            return copy;
        }

        private static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            FieldInfo[] fields = s_RemapFields.GetOrAdd(target.GetType(), type =>
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)));
                }
                return list.ToArray();
            });
            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(target), mapped = RemapValue(value, map, f.IsPublic || f.IsDefined(typeof(SerializeField), false));
                if (!ReferenceEquals(value, mapped))
                {
                    f.SetValue(target, mapped);
                }
            }
        }

        // Object references into the cloned hierarchy become their clones; arrays and List<T> are copied so the clone owns them.
        private static object RemapValue(object value, Dictionary<Object, Object> map, bool serialized)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object clone) ? clone : value;
            }
            if (value is Array array && array.Rank == 1)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; !copy.GetType().GetElementType().IsValueType && i < copy.Length; i++)
                {
                    copy.SetValue(RemapValue(copy.GetValue(i), map, serialized), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType(), list.Count);
                foreach (object item in list)
                {
                    copy.Add(RemapValue(item, map, serialized));
                }
                return copy;
            }
            // A serializable class or struct in a serialized field is held by value (Unity copies it with the component): copied, its references remapped.
            if (serialized && value != null && !value.GetType().IsPrimitive && !value.GetType().IsEnum && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().Namespace?.StartsWith("System") != true)
            {
                object copy = s_MemberwiseClone.Invoke(value, null);
                RemapFields(copy, map);
                return copy;
            }
            return value;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);
        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);
        public static Object FindObjectOfType(Type type, bool includeInactive) => FindAll(type, includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => FindAll(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) => FindAll(type, false).ToArray();
        public static Object[] FindObjectsOfType(Type type, bool includeInactive) => FindAll(type, includeInactive).ToArray();

        private static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in GameObject.Live().ToArray().Where(g => IsAlive(g) && (includeInactive || g.activeInHierarchy)))
            {
                foreach (Object o in new Object[] { go }.Concat(go.m_Components).Where(o => IsAlive(o) && type.IsInstanceOfType(o)))
                {
                    yield return o;
                }
            }
            foreach (ScriptableObject so in ScriptableObject.s_All.ToArray().Where(o => IsAlive(o) && type.IsInstanceOfType(o)))
            {
                yield return so;
            }
        }
    }
}
