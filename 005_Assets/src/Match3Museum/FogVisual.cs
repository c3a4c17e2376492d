/*
 * Builds a single-quad mesh for a fog layer, using a transparent material created in Awake and a
 * texture with one pixel per board cell assigned in Initialize. The quad's corners come from a
 * square of side 20 around the origin, projected with HelpersUtils.TwoDToIso, and the UVs map the
 * whole texture onto it. The renderer is disabled in Awake and nothing here enables it again.
 * Initialize depends on the filter and renderer cached in Awake, since the texture is assigned
 * only when both are present.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	public class FogVisual : MonoBehaviour, IFogVisual
	{
		private readonly List<Vector3> vertices = new List<Vector3>();
		private readonly List<int> triangles = new List<int>();
		private readonly List<Vector2> uvs = new List<Vector2>();
		private int _countX = 0;
		private int _countY = 0;
		private Mesh _mesh;
		private MeshFilter _meshFilter;
		private MeshRenderer _meshRenderer;


		private Texture2D _texture;

		private void Awake()
		{
			_meshFilter = GetComponent<MeshFilter>();
			_meshRenderer = GetComponent<MeshRenderer>();

			_meshRenderer.material = new Material(Shader.Find("Unlit/Transparent ColoredExt"));

			_meshRenderer.enabled = false;
		}
		
		public void Initialize(int countX, int countY, int size, Vector3 offset)
		{
			// The texture has one pixel per board cell.
			_countX = countX;
			_countY = countY;


			// The texture is countX by countY pixels in ARGB32, with mipmaps turned off.
			_texture = new Texture2D(_countX, _countY, TextureFormat.ARGB32, false);
			_mesh = new Mesh();
			
			_mesh.MarkDynamic();

			if (_meshFilter && _meshRenderer)
			{
				_meshFilter.sharedMesh = _mesh;
				_meshRenderer.material.mainTexture = _texture;
			}

			CreateMesh();


			FillFog();
		}

		private void CreateMesh()
		{
			var center = new Vector3(0, 0, 0);

			var woffset = 10;


			var posTL = HelpersUtils.TwoDToIso(center + new Vector3(-1, -1) * woffset);
			var posTR = HelpersUtils.TwoDToIso(center + new Vector3(-1, 1) * woffset);
			var posBR = HelpersUtils.TwoDToIso(center + new Vector3(1, 1) * woffset);
			var posBL = HelpersUtils.TwoDToIso(center + new Vector3(1, -1) * woffset);

			vertices.Add(posTL);
			vertices.Add(posTR);
			vertices.Add(posBR);
			vertices.Add(posBL);


			// Triangles 0-1-2 and 2-3-0 split the quad along the diagonal from TL to BR.
			triangles.AddRange(new[] {0, 1, 2, 2, 3, 0});

			// Each UV pairs with the vertex at the same index, so the texture spans the quad from
			// (0,0) at TL to (1,1) at BR.
			uvs.Add(new Vector2(0, 0));
			uvs.Add(new Vector2(0, 1));
			uvs.Add(new Vector2(1, 1));
			uvs.Add(new Vector2(1, 0));


			_mesh.vertices = vertices.ToArray();
			_mesh.triangles = triangles.ToArray();
			_mesh.uv = uvs.ToArray();

			if (_meshFilter)
			{
				_meshFilter.sharedMesh = _mesh;
			}
		}

		private void FillFog()
		{
		}

		public void UpdateFog(List<int> opened)
		{
		}
	}
}
