/*
 * Holds one detected region with its outline points before and after reduction, plus result
 * vertices and triangle indices, and two flags that default to true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ColliderRegionData
{
	public IslandDetector.Region mDetectedRegion;

	public List<Vector2> mIntermediateOutlineVertices;
	public List<Vector2> mReducedOutlineVertices;

	public Vector3[] mResultVertices;
	public int[] mResultTriangleIndices;

	public bool mRegionIsIsland = true;
	public bool mOutlineVertexOrderIsCCW = true;
}
