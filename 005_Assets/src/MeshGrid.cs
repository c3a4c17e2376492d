/*
 * Builds, in edit mode, a grid of isometric quads sized and placed from a Location, and puts it on
 * the object's MeshFilter. UpdateMesh copies the location values, flags a rebuild and runs Update
 * directly. Update also rebuilds whenever the offset differs from the one last seen. Each rebuild
 * creates a fresh Mesh that holds all the cells.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class MeshGrid : MonoBehaviour
{
	private int CellCountX = 2;
	private int CellCountY = 2;

	private float CellWidth;
	private float CellHeight;

	private MeshFilter filtr;

	private bool up;

	private Vector3 offset = Vector3.zero;
	private Vector3 lastOffset = Vector3.zero;

	private void Awake() {
		if(Application.isPlaying)
			enabled = false;
		GetComponent<MeshRenderer>().sortingOrder = 1000;
	}

	public void UpdateMesh(Common.Location location) {
		offset = location.offset;
		CellWidth = location.tileWidth;
		CellHeight = location.tileHeight;

		CellCountX = location.countTilesX;
		CellCountY = location.countTilesY;

		up = true;
		// Calling Update directly builds the mesh right away, even when the component is disabled.
		Update();
	}

	private void CreateMesh() {
		if(filtr == null) {
			filtr = GetComponent<MeshFilter>();
		}

		List<Vector3> verticies = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<int> triangles = new List<int>();

		// Tile sizes are divided by a fixed 100 to get world units; for example, 128 becomes 1.28.
		float partWidth = (float)CellWidth / 100f;
		float partHeight = (float)CellHeight / 100f;

		Vector3 start = new Vector3(partWidth, partHeight, 0) * 0.5f;

		int offsetTriangle = 0;
		for(int cellY = 0; cellY < CellCountY; cellY++) {
			for(int cellX = 0; cellX < CellCountX; cellX++) {
				// Subtracting half a cell centres cell (0,0) on the offset; with a width of 1.28,
				// cell (2,0) starts at x = 2.56 - 0.64 = 1.92, plus the offset's x.
				Vector3 p = new Vector3(cellX * partWidth, cellY * partHeight) - start + offset;
				Vector3 pos = HelpersUtils.TwoDToIso(p);
				verticies.Add(pos);
				pos = HelpersUtils.TwoDToIso(p + new Vector3(partWidth, 0, 0));
				verticies.Add(pos);
				pos = HelpersUtils.TwoDToIso(p + new Vector3(partWidth, partHeight, 0));
				verticies.Add(pos);
				pos = HelpersUtils.TwoDToIso(p + new Vector3(0, partHeight, 0));
				verticies.Add(pos);

				triangles.Add(0 + offsetTriangle);
				triangles.Add(1 + offsetTriangle);
				triangles.Add(2 + offsetTriangle);
				triangles.Add(0 + offsetTriangle);
				triangles.Add(2 + offsetTriangle);
				triangles.Add(3 + offsetTriangle);
				offsetTriangle += 4;

				uvs.Add(new Vector2(0, 1));
				uvs.Add(new Vector2(1, 1));
				uvs.Add(new Vector2(1, 0));
				uvs.Add(new Vector2(0, 0));

			}
		}

		Mesh mesh = new Mesh();

		mesh.vertices = verticies.ToArray();
		mesh.triangles = triangles.ToArray();
		mesh.uv = uvs.ToArray();
		filtr.sharedMesh = mesh;
	}

	[ExecuteInEditMode]
	private void Update() {
		if(up) {
			up = false;
			CreateMesh();
		}
		if(lastOffset != offset) {
			lastOffset = offset;
			CreateMesh();
		}
	}

}
