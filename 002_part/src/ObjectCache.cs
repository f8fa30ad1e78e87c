using System;

using UnityEngine;

/// <summary>
/// One prefab's pool for the Spawner: Initialize makes cacheSize inactive copies, and
/// GetNextObjectInCache hands them out in turn, starting again at the first after the last.
/// </summary>
[Serializable]
public class ObjectCache
{
	public GameObject prefab;
	public int cacheSize = 10;
	private GameObject[] objects;
	private int cacheIndex;

	public virtual void Initialize()
	{
		this.objects = new GameObject[this.cacheSize];
		for ( int i = 0; i < this.cacheSize; i++)
		{
			this.objects[i] = (GameObject)UnityEngine.Object.Instantiate(this.prefab);
			this.objects[i].SetActiveRecursively(false);
		}
	}

	public virtual GameObject GetNextObjectInCache()
	{
		GameObject next = this.objects[this.cacheIndex];
		this.cacheIndex = (this.cacheIndex + 1) % this.cacheSize;
		return next;
	}
}
