// Stand-in for UnityEngine's GameObject (Unity engine, not rebuilt): component container with activation, tags and lookups; blank objects (BlankPrefabs) grow the components asked of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0, DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal static bool s_NeedsCompact;
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Destroying;
        internal bool m_Blank, m_Asset;
        internal int m_BlankDepth;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            s_All.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal static List<GameObject> Live()
        {
            if (s_NeedsCompact)
            {
                s_All.RemoveAll(g => g.m_Destroyed);
                s_NeedsCompact = false;
            }
            return s_All;
        }

        public Transform transform => CheckAlive().m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && !m_Asset && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
        /// <summary>
        /// Any int is kept here. Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string tag) => m_Tag == tag;

        public string tag
        {
            get => m_Tag;
            // Here any string is accepted, and null or empty becomes "Untagged". Unity throws a
            // UnityException for a tag that is not defined in the Tag Manager.
            set => m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value;
        }

        internal GameObject CheckAlive()
        {
            return m_Destroyed ? throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.") : this;
        }

        public void SetActive(bool value)
        {
            if (CheckAlive().m_ActiveSelf != value)
            {
                m_ActiveSelf = value;
                EngineLoop.RefreshTree(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            CheckAlive();
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a non-abstract Component type.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return componentType == typeof(Transform) || m_Transform.GetType() == componentType ? m_Transform : ReplaceTransform(componentType);
            }
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(componentType) != null)
            {
                Debug.LogError("Can't add component '" + componentType.Name + "' to " + name + " because such a component is already added to the game object!");
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req != null && !req.IsAbstract && GetComponent(req) == null)
                    {
                        AddComponent(req);
                    }
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (component is MonoBehaviour mb)
            {
                EngineLoop.Register(mb);
            }
            if (m_Blank)
            {
                BlankPrefabs.Fill(component);
            }
            component.Refresh();
            return component;
        }

        private Transform ReplaceTransform(Type type)
        {
            var replacement = (Transform)Activator.CreateInstance(type, true);
            replacement.m_GameObject = this;
            replacement.TakeOver(m_Transform);
            m_Transform.m_Destroyed = true;
            return m_Transform = (Transform)(m_Components[0] = replacement);
        }

        // Walks this object, then its children (down) or parents (up); inactive objects are skipped unless asked for.
        private List<Component> Collect(Type type, int direction, bool includeInactive, bool firstOnly)
        {
            var found = new List<Component>();
            var queue = new List<GameObject> { this };
            for (int i = 0; i < queue.Count && !(firstOnly && found.Count > 0); i++)
            {
                GameObject go = queue[i];
                bool visible = includeInactive || direction == 0 || go.activeInHierarchy;
                if (visible)
                {
                    found.AddRange(go.m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)));
                }
                if (direction > 0 && visible)
                {
                    queue.InsertRange(i + 1, go.m_Transform.m_Children.Select(c => c.m_GameObject));
                }
                else if (direction < 0 && go.m_Transform.m_Parent != null)
                {
                    queue.Add(go.m_Transform.m_Parent.m_GameObject);
                }
            }
            return found;
        }

        private static T[] Cast<T>(List<Component> list) => list.Select(c => (T)(object)c).ToArray();
        private static T First<T>(List<Component> list) => list.Count > 0 ? (T)(object)list[0] : default(T);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// When no live component matches, the result is whatever BlankPrefabs.Grow returns for
        /// this object, where Unity's GetComponent returns null.
        /// </summary>
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c)) ?? BlankPrefabs.Grow(this, type);
        public T[] GetComponents<T>() => Cast<T>(m_Components.Where(c => !c.m_Destroyed && c is T).ToList());
        public Component GetComponent(string type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type));
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        /// <summary>
        /// On a blank object, a miss in the subtree falls back to GetComponent and so to
        /// BlankPrefabs.Grow. Unity returns null here.
        /// </summary>
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => First<Component>(Collect(type, 1, includeInactive, true)) ?? (m_Blank ? GetComponent(type) : null);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), 1, includeInactive, false));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Collect(type, 1, includeInactive, false).ToArray();
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => First<T>(Collect(typeof(T), -1, includeInactive, true));
        public Component GetComponentInParent(Type type, bool includeInactive = false) => First<Component>(Collect(type, -1, includeInactive, true));

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => Fill(results, GetComponentsInChildren<T>(includeInactive));

        private static void Fill<T>(List<T> results, T[] items)
        {
            results.Clear();
            results.AddRange(items);
        }

        public static GameObject Find(string name)
        {
            string[] parts = (name ?? "").Trim('/').Split('/');
            foreach (GameObject go in Live())
            {
                Transform t = go.m_Transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.m_GameObject.name == parts[i])
                {
                    t = t.m_Parent;
                    i--;
                }
                if (i < 0 && !go.m_Destroyed && go.activeInHierarchy && (name[0] != '/' || t == null))
                {
                    return go;
                }
            }
            return null;
        }


        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour mb in m_Components.OfType<MonoBehaviour>().ToArray())
            {
                var m = mb.m_Destroyed ? null : mb.FindMethod(methodName, 1);
                if (m != null)
                {
                    received = true;
                    EngineLoop.Send(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { m_ActiveSelf = source.m_ActiveSelf, m_Tag = source.m_Tag, layer = source.layer, hideFlags = source.hideFlags, m_Blank = source.m_Blank, m_BlankDepth = source.m_BlankDepth };
            map[source] = go;
            foreach (Component c in source.m_Components.Where(c => !c.m_Destroyed))
            {
                var clone = (Component)c.CloneRaw();
                clone.ResetForClone(go);
                if (clone is Transform t)
                {
                    go.m_Transform = t;
                    go.m_Components[0] = t;
                }
                else
                {
                    go.m_Components.Add(clone);
                }
                if (clone is MonoBehaviour mb)
                {
                    EngineLoop.Register(mb);
                }
                map[c] = clone;
            }
            foreach (Transform child in source.m_Transform.m_Children.Where(c => !c.m_GameObject.m_Destroyed))
            {
                CloneTree(child.m_GameObject, map).m_Transform.AttachRaw(go.m_Transform);
            }
            return go;
        }

        internal override void DestroyInternal() => EngineLoop.DestroyGameObject(this);
    }
}
