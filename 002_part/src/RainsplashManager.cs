using System;
using UnityEngine;

/// <summary>
/// The parent of the RainsplashBox objects: the size of the rain area and one mesh of splash quads
/// over it, made on first use and shared by every box.
/// </summary>
[Serializable]
public class RainsplashManager : MonoBehaviour
{
	public float areaSize = 40f;
	public float areaHeight = 15f;
	private const int splashCount = 100;
	private const float splashSize = 0.5f;
	private Mesh preGennedMesh;

	public virtual Mesh GetPreGennedMesh()
	{
		if (!preGennedMesh)
		{
			// One flat quad a splash, at a random spot on the ground of the area.
			preGennedMesh = new Mesh();
			Vector3[] vertices = new Vector3[splashCount * 4];
			int[] triangles = new int[splashCount * 6];
			for (int i = 0; i < splashCount; i++)
			{
				Vector3 at = new Vector3(UnityEngine.Random.Range(-areaSize, areaSize) * 0.5f, 0, UnityEngine.Random.Range(-areaSize, areaSize) * 0.5f);
				vertices[i * 4] = at + new Vector3(-splashSize, 0, -splashSize) * 0.5f;
				vertices[i * 4 + 1] = at + new Vector3(-splashSize, 0, splashSize) * 0.5f;
				vertices[i * 4 + 2] = at + new Vector3(splashSize, 0, splashSize) * 0.5f;
				vertices[i * 4 + 3] = at + new Vector3(splashSize, 0, -splashSize) * 0.5f;
				int[] quad = { 0, 1, 2, 0, 2, 3 };
				for (int j = 0; j < 6; j++)
				{
					triangles[i * 6 + j] = i * 4 + quad[j];
				}
			}
			preGennedMesh.vertices = vertices;
			preGennedMesh.triangles = triangles;
		}
		return preGennedMesh;
	}
}
