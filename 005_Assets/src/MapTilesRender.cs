/*
 * Edit-time renderer that keeps quads keyed by an integer index and merges them into one dynamic
 * mesh on the object's MeshFilter. InitMesh must come first, because SetTile divides the cell size
 * by its pixels-per-unit value. SetTile and RemovetTile change the dictionary and rebuild only
 * when asked, so callers can batch edits and then call UpdateMesh once; Reset and Remove always
 * rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

[ExecuteInEditMode]
public class MapTilesRender : MonoBehaviour
{
	private Dictionary<int, TileData> tiles = new Dictionary<int, TileData>();

	[SerializeField]public TypeOfTile typeTile;

	private MeshFilter _meshFilter;
	private Mesh _mesh;
	private int _pixelsPerUnit;

    private Vector3 _offset = Vector3.zero;
	private float _cellWidth = 1f;
	private float _cellHeight = 1f;

	[ExecuteInEditMode]
	private void Awake() {
		_meshFilter = GetComponent<MeshFilter>();
		GetComponent<MeshRenderer>().sortingOrder = 1000;
		// In play mode the component disables itself.
		if(Application.isPlaying)
			enabled = false;
	}

	public void Reset() {
		tiles.Clear();
		UpdateMesh();
	}

	public void InitMesh(Vector3 start, float cellWidth, float cellHeight, int pixelsPerUnit) {
		_offset = start;
		_cellWidth = cellWidth;
		_cellHeight = cellHeight;
		_pixelsPerUnit = pixelsPerUnit;
	}

	public void Remove(int idx) {
		tiles.Remove(idx);
		UpdateMesh();
	}

	public bool IsExistTile(int index) {
		return tiles.ContainsKey(index);
	}

	public void SetTile(int idx, Vector2Int indices, bool updateMesh = false) {
		// Converts pixel sizes to world units; for example, 128 px at 100 pixels per unit gives
		// 1.28.
		float cellW = (float)_cellWidth / (float)_pixelsPerUnit;
		float cellH = (float)_cellHeight / (float)_pixelsPerUnit;

		// Subtracting half a cell centres cell (0,0) on _offset; the corners are then taken
		// counterclockwise from the bottom-left, and each one is projected to isometric space.
		Vector3 start = _offset + new Vector3(cellW * indices.x, cellH * indices.y, 0) - new Vector3(cellW / 2f, cellH / 2f);
		var data = new TileData();
		Vector3 pos = HelpersUtils.TwoDToIso(start);
		data.vertices.Add(pos);
		pos = HelpersUtils.TwoDToIso(start + new Vector3(cellW, 0, 0));
		data.vertices.Add(pos);
		pos = HelpersUtils.TwoDToIso(start + new Vector3(cellW, cellH, 0));
		data.vertices.Add(pos);
		pos = HelpersUtils.TwoDToIso(start + new Vector3(0, cellH, 0));
		data.vertices.Add(pos);
		data.uvs.Add(new Vector2(0, 1));
		data.uvs.Add(new Vector2(1, 1));
		data.uvs.Add(new Vector2(1, 0));
		data.uvs.Add(new Vector2(0, 0));

		// Assigning by index replaces any tile already stored there.
		tiles[idx] = data;

		if(updateMesh) {
			UpdateMesh();
		}
	}

	public void RemovetTile(int idx, bool updateMesh = false) {
		tiles.Remove(idx);

		if(updateMesh) {
			UpdateMesh();
		}
	}

	public void UpdateMesh() {
		if(_mesh == null) {
			_mesh = new Mesh();
			_mesh.MarkDynamic();
			if(_meshFilter == null) {
				_meshFilter = GetComponent<MeshFilter>();
			}
			_meshFilter.sharedMesh = _mesh;
		}

		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		List<Vector2> uvs = new List<Vector2>();

		_mesh.Clear();
		int offset = 0;
		foreach(var kvp in tiles) {
			vertices.AddRange(kvp.Value.vertices);
			uvs.AddRange(kvp.Value.uvs);
			// Each quad gets two triangles, (0,1,2) and (0,2,3); offset advances by four, so the
			// second tile uses vertices 4 to 7.
			triangles.Add(0 + offset);
			triangles.Add(1 + offset);
			triangles.Add(2 + offset);
			triangles.Add(0 + offset);
			triangles.Add(2 + offset);
			triangles.Add(3 + offset);
			offset += 4;
		}

		if(vertices.Count > 0) {
			_mesh.vertices = vertices.ToArray();
			_mesh.triangles = triangles.ToArray();
			_mesh.uv = uvs.ToArray();
			_mesh.UploadMeshData(false);
			_meshFilter.sharedMesh = _mesh;
		} else {
			// With no tiles, the filter is left with no mesh instead of an empty one.
			_meshFilter.sharedMesh = null;
			_meshFilter.mesh = null;
		}

	}

}

public class TileData {
	public List<Vector3> vertices = new List<Vector3>();
	public List<int> triangles = new List<int>();
	public List<Vector2> uvs = new List<Vector2>();
}
