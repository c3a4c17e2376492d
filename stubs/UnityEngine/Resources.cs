// Stand-in for UnityEngine's Resources (Unity engine, not rebuilt): loads files under UNITY_RESOURCES_PATH (or <app>/Resources) as TextAssets, JSON ScriptableObjects, audio clips of a .wav's length or blank placeholders; prefabs load as blank objects (BlankPrefabs), a JSON prefab as a blank object with the components it names (a component type loads that component of it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, List<Object>> s_Cache = new Dictionary<string, List<Object>>();
        private static readonly Dictionary<string, GameObject> s_Blanks = new Dictionary<string, GameObject>();

        internal static string Root => Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") is string p && p.Length > 0 ? p : Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// A GameObject path that matches no file still gives a blank object here, one per path,
        /// while Unity returns null for a missing asset.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => LoadExisting(path, systemTypeInstance) ?? (systemTypeInstance == typeof(GameObject) ? LoadBlank(path) : null);
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        private static Object LoadExisting(string path, Type type) => FindEntry(path, false) is string file ? LoadFile(file, type ?? typeof(Object)) : null;

        internal static void ClearCache()
        {
            s_Cache.Clear();
            s_Blanks.Clear();
        }

        private static GameObject LoadBlank(string path)
        {
            string key = (path ?? "").Replace('\\', '/').Trim('/');
            return s_Blanks.TryGetValue(key, out GameObject blank) && blank ? blank : s_Blanks[key] = BlankPrefabs.CreateAsset(key);
        }

        /// <summary>Loads every file in the folder and its subfolders (or the single file the path names) that can be had as the type.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            if (!(FindEntry(path, true) is string dir))
            {
                return new[] { LoadExisting(path, systemTypeInstance) }.Where(o => o != null).ToArray();
            }
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal).Select(f => LoadFile(f, systemTypeInstance ?? typeof(Object))).Where(o => o != null).ToArray();
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded before the request is returned, so it is already done; in Unity
            // the load runs in the background and finishes in a later frame.
            var request = new ResourceRequest { asset = Load(path, type) };
            request.SetDone();
            return request;
        }

        /// <summary>
        /// Nothing is unloaded in this stub, while Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        /// <summary>Nothing is held outside the assets in use, so the operation is done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var operation = new AsyncOperation();
            operation.SetDone();
            return operation;
        }

        // "a/b" names the folder a and the first file b.* in it (not .meta); names match exactly first, then ignoring case.
        private static string FindEntry(string path, bool directory)
        {
            string dir = Directory.Exists(Root) ? Root : null;
            string[] parts = (path ?? "").Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < (directory ? parts.Length : parts.Length - 1) && dir != null; i++)
            {
                dir = parts[i].Length == 0 ? dir : Match(Directory.GetDirectories(dir), parts[i], true);
            }
            return dir == null || directory ? dir : Match(Directory.GetFiles(dir), parts[parts.Length - 1], false);
        }

        private static string Match(string[] entries, string name, bool directory)
        {
            IEnumerable<string> candidates = entries.OrderBy(e => e, StringComparer.Ordinal).Where(e => directory || !e.EndsWith(".meta", StringComparison.OrdinalIgnoreCase));
            Func<string, StringComparison, bool> matches = (e, c) => string.Equals(directory ? Path.GetFileName(e) : Path.GetFileNameWithoutExtension(e), name, c) || string.Equals(Path.GetFileName(e), name, c);
            return candidates.FirstOrDefault(e => matches(e, StringComparison.Ordinal)) ?? candidates.FirstOrDefault(e => matches(e, StringComparison.OrdinalIgnoreCase));
        }

        // Each file gives one cached asset per requested kind, as Unity returns the same instance on every load.
        private static Object LoadFile(string file, Type type)
        {
            List<Object> cached = s_Cache.TryGetValue(file, out cached) ? cached : s_Cache[file] = new List<Object>();
            cached.RemoveAll(o => !o);
            Object result = cached.FirstOrDefault(type.IsInstanceOfType) ?? Create(file, type);
            if (result != null && !cached.Contains(result))
            {
                cached.Add(result);
            }
            return result;
        }

        private static Object Create(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file), ext = Path.GetExtension(file);
            // When the type asked for is Object, this stub loads every file as a TextAsset,
            // whereas Unity returns the asset in whatever type it was imported as.
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                return type.IsAbstract || ext.Length > 0 && !ext.Equals(".json", StringComparison.OrdinalIgnoreCase) ? null : LoadScriptableObject(file, type, name);
            }
            if (type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Sprite))
            {
                var texture = new Texture2D { name = name };
                texture.LoadImage(File.ReadAllBytes(file));
                return type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : (Object)texture;
            }
            if (type == typeof(GameObject) && ext.Equals(".json", StringComparison.OrdinalIgnoreCase))
            {
                return LoadPrefab(file, name);
            }
            if (type == typeof(AudioClip) && ext.Equals(".wav", StringComparison.OrdinalIgnoreCase))
            {
                return AudioClip.FromWav(name, File.ReadAllBytes(file));
            }
            if (typeof(Component).IsAssignableFrom(type) && ext.Equals(".json", StringComparison.OrdinalIgnoreCase))
            {
                return (LoadFile(file, typeof(GameObject)) as GameObject)?.m_Components.FirstOrDefault(type.IsInstanceOfType);
            }
            if (type.IsAbstract || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || !typeof(Object).IsAssignableFrom(type)
                || type.GetConstructor(Type.EmptyTypes) == null && type != typeof(Material))
            {
                return null;
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        // {"Namespace.Component": {serialized fields}, ...}: a blank asset that carries these components, their fields read as JsonUtility does.
        private static GameObject LoadPrefab(string file, string name)
        {
            GameObject prefab = BlankPrefabs.CreateAsset(name);
            try
            {
                using (JsonDocument doc = JsonUtility.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty component in doc.RootElement.EnumerateObject())
                    {
                        Type type = typeof(Resources).Assembly.GetType(component.Name);
                        JsonUtility.Populate(component.Value, type != null ? prefab.AddComponent(type) : throw new ArgumentException("no component type " + component.Name), 0, prefab);
                    }
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IOException)
            {
                Debug.LogError("Resources.Load: could not read '" + file + "' as a prefab: " + e.Message);
                return null;
            }
            return prefab;
        }

        // The JSON fills a new instance (JsonUtility's field rules) before its Awake and OnEnable run.
        private static Object LoadScriptableObject(string file, Type type, string name)
        {
            ScriptableObject so = ScriptableObject.CreateSilently(type);
            try
            {
                using (JsonDocument doc = JsonUtility.Parse(File.ReadAllText(file)))
                {
                    JsonUtility.Populate(doc.RootElement, so, 0);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IOException)
            {
                Debug.LogError("Resources.Load: could not read '" + file + "' as " + type.Name + ": " + e.Message);
                so.m_Destroyed = true;
                ScriptableObject.s_All.Remove(so);
                return null;
            }
            so.name = name;
            so.Activate();
            return so;
        }
    }
}
