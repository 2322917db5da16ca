/*
 * Terrain grid cell data: height, 2D position and an added flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public struct TerrainCell{
	public float heightAtCell;
	public Vector2 position;
	public bool isAdded;
}
