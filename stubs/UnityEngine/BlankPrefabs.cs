// Stand-in for the game's prefabs (Unity engine, not rebuilt): none ship, so a missing prefab loads as a blank object that grows each concrete component asked of it, its serialized object fields filled with blank children.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class BlankPrefabs
    {
        private const int MaxDepth = 4;
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        // An asset, as Resources gives it: named after the path's last part, outside the scene, so nothing on it wakes.
        internal static GameObject CreateAsset(string path)
        {
            string name = (path ?? "").Replace('\\', '/').TrimEnd('/');
            return Create(name.Substring(name.LastIndexOf('/') + 1), null, 0, true);
        }

        internal static GameObject CreateChild(string name, GameObject parent) => Create(name, parent.m_Transform, parent.m_BlankDepth + 1, parent.m_Asset);

        private static GameObject Create(string name, Transform parent, int depth, bool asset)
        {
            var go = new GameObject(name) { m_Blank = true, m_BlankDepth = depth, m_Asset = asset };
            if (asset)
            {
                GameObject.s_All.Remove(go);
            }
            go.AddComponent(typeof(RectTransform));
            if (parent != null)
            {
                go.m_Transform.AttachRaw(parent);
            }
            return go;
        }

        internal static Component Grow(GameObject go, Type type) => go.m_Blank && !go.m_Destroyed && IsGrowable(type) ? go.AddComponent(type) : null;

        private static bool IsGrowable(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        private static bool IsObjectType(Type type) => type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);

        // Runs before the new component's Awake: empty object fields get a blank child named after the field, object collections an empty one.
        internal static void Fill(Component component)
        {
            GameObject owner = component.m_GameObject;
            if (owner.m_BlankDepth >= MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(component.GetType()).Where(f => f.GetValue(component) == null))
            {
                Type type = f.FieldType;
                if (type == typeof(GameObject) || IsGrowable(type))
                {
                    GameObject child = Create(f.Name, owner.m_Transform, owner.m_BlankDepth + 1, owner.m_Asset);
                    f.SetValue(component, type == typeof(GameObject) ? child : (object)child.GetComponent(type));
                }
                else if (type.IsArray && type.GetArrayRank() == 1 && IsObjectType(type.GetElementType()))
                {
                    f.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsObjectType(type.GetGenericArguments()[0]))
                {
                    f.SetValue(component, Activator.CreateInstance(type));
                }
            }
        }

        // Unity's rules: public or [SerializeField] instance fields, not [NonSerialized] or readonly, in the type and its bases.
        private static FieldInfo[] SerializedFields(Type type) => s_Fields.GetOrAdd(type, t =>
        {
            var list = new List<FieldInfo>();
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly));
            }
            return list.ToArray();
        });
    }
}
