// Stand-in for UnityEngine's Renderer, SpriteRenderer, MeshRenderer, MeshFilter, Camera and RenderTexture (Unity engine, not rebuilt): nothing is drawn; cameras are orthographic and convert points with plain arithmetic.
using System.Linq;

namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Default = 7
    }

    public enum RenderTextureReadWrite
    {
        Default = 0,
        Linear = 1
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth and format arguments are ignored in this stub; Unity's RenderTexture keeps
        /// them.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) => (this.width, this.height) = (width, height);

        /// <summary>
        /// This stub always makes a new texture, whereas Unity hands out textures from a pool it
        /// reuses.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing) => new RenderTexture(width, height, depthBuffer, format);

        public void Release()
        {
        }
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        public Material material
        {
            get => m_Material ?? (m_Material = new Material(Shader.Find("Sprites-Default")));
            set => m_Material = value;
        }

        public Material sharedMaterial
        {
            // In this stub sharedMaterial and material are the same object; in Unity, reading
            // material gives this renderer its own copy of the shared material.
            get => material;
            set => material = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            // In this stub mesh and sharedMesh are the same object; in Unity, reading mesh gives
            // this filter its own copy of the shared mesh.
            get => sharedMesh;
            set => sharedMesh = value;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }
        public Matrix4x4 worldToCameraMatrix { get; set; } = Matrix4x4.identity;

        public void ResetWorldToCameraMatrix() => worldToCameraMatrix = Matrix4x4.identity;
        public float aspect => (float)PixelWidth / PixelHeight;

        private int PixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        private int PixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

        // Viewport (0,0)-(1,1) spans orthographicSize * 2 units high around the camera; z is the distance along its forward axis.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * PixelWidth, viewport.y * PixelHeight, viewport.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(new Vector3(position.x / PixelWidth, position.y / PixelHeight, position.z));
    }
}
