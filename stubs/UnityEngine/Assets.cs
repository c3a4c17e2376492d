// Stand-in for UnityEngine's ScriptableObject, TextAsset and blank asset placeholders (Sprite, Texture, Material, ...) (Unity engine, not rebuilt): no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> s_All = new List<ScriptableObject>();
        private bool m_Enabled;

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = CreateSilently(type);
            so?.Activate();
            return so;
        }

        internal static ScriptableObject CreateSilently(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created because it is not a non-abstract ScriptableObject type.");
                return null;
            }
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            s_All.Add(so);
            return so;
        }

        // Awake then OnEnable, as for a created or loaded asset.
        internal void Activate()
        {
            EngineLoop.Send(this, MessageTable.Get(GetType()).Awake);
            m_Enabled = !m_Destroyed;
            EngineLoop.Send(this, m_Enabled ? MessageTable.Get(GetType()).OnEnable : null);
        }

        internal override void OnCloned()
        {
            s_All.Add(this);
            Activate();
        }

        internal override void DestroyInternal()
        {
            EngineLoop.Send(this, m_Enabled ? MessageTable.Get(GetType()).OnDisable : null);
            EngineLoop.Send(this, MessageTable.Get(GetType()).OnDestroy);
            (m_Enabled, m_Destroyed) = (false, true);
            s_All.Remove(this);
        }
    }

    public class TextAsset : Object
    {
        private byte[] m_Bytes;
        private string m_Text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text) => m_Text = text ?? "";
        internal TextAsset(byte[] bytes) => m_Bytes = bytes;

        public string text => m_Text ?? (m_Text = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd());
        public byte[] bytes => m_Bytes ?? (m_Bytes = Encoding.UTF8.GetBytes(m_Text));
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) => (this.width, this.height) = (width, height);
        /// <summary>
        /// The format and mipChain arguments are ignored in this stub; Unity allocates the texture
        /// with them.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }
        internal Texture2D() : this(2, 2)
        {
        }

        /// <summary>
        /// Empty in this stub; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        // Reads the size from a PNG header; the pixels are not kept.
        public bool LoadImage(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            // Any non-empty array returns true in this stub; Unity returns false when the data is
            // not a PNG or JPG it can decode.
            return data != null && data.Length > 0;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Rect textureRect => rect;
        /// <summary>
        /// The bounds are always centred on the origin in this stub; in Unity the centre shifts
        /// with the pivot, so a bottom-left pivot gives a centre at half the size.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub; Unity returns null when no shader of that name
        /// is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Material(Shader shader) => this.shader = shader;
        public Material(Material source) => (shader, color, mainTexture) = (source.shader, source.color, source.mainTexture);

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        // Shader properties are not kept: nothing renders with them.
        public void SetFloat(string name, float value)
        {
        }

        public void SetColor(string name, Color value)
        {
        }

        public void SetVector(string name, Vector4 value)
        {
        }

        public void SetTexture(string name, Texture value)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }

        // A PCM .wav file with the plain 44-byte header: only its length is read, nothing is decoded.
        internal static AudioClip FromWav(string name, byte[] bytes)
        {
            int channels = BitConverter.ToInt16(bytes, 22), frequency = BitConverter.ToInt32(bytes, 24), bits = BitConverter.ToInt16(bytes, 34);
            return Create(name, BitConverter.ToInt32(bytes, 40) / (channels * bits / 8), channels, frequency, false);
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }

        public void Clear() => (vertices, triangles, uv) = (new Vector3[0], new int[0], new Vector2[0]);

        public void MarkDynamic()
        {
        }

        /// <summary>
        /// Empty in this stub; Unity sends the mesh to the GPU, and with markNoLongerReadable it
        /// also frees the CPU-side copy.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable)
        {
        }
    }
}
