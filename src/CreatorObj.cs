/*
 * Holds the mesh filter and renderer that LevelGenerator re-skins for each target piece.
 */
using UnityEngine;

public class CreatorObj : MonoBehaviour {

	public MeshFilter mesh;
	public MeshRenderer meshrend;
}
