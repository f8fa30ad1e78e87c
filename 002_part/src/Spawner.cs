/*
 * Pools prefab instances: Awake registers the single static spawner and initializes every cache,
 * Spawn reuses a cached object for a pooled prefab or instantiates otherwise, and Destroy
 * deactivates pooled objects instead of destroying them.
 */
using System;
using System.Collections;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Spawner : MonoBehaviour
{
	[NonSerialized]
	public static Spawner spawner;
	
	public ObjectCache[] caches;
	
	public Hashtable activeCachedObjects;
			
	public virtual void Awake()
	{
		spawner = this;
		int count = 0;
		for ( int i = 0; i < caches.Length; i++)
		{
			caches[i].Initialize();
			count += caches[i].cacheSize;
		}
		// Capacity is the sum of cache sizes; caches of 10 and 20 give 30.
		this.activeCachedObjects = new Hashtable(count);
	}
	
	public static GameObject Spawn ( GameObject prefab, Vector3 position, Quaternion rotation ) {
		ObjectCache cache = null;
		if ( spawner ) {
			for ( var i = 0; i < spawner.caches.Length; i++)
			{
				// No break, so if two caches share a prefab the last one is used.
				if ( spawner.caches[i].prefab == prefab )
					cache = spawner.caches[i];
			}
		}
		if ( RuntimeServices.EqualityOperator(cache, null) )
			return ( Instantiate(prefab, position, rotation) as GameObject );
		var instance = cache.GetNextObjectInCache();
		instance.transform.position = position;
		instance.transform.rotation = rotation;
		instance.SetActiveRecursively(true);
		spawner.activeCachedObjects[instance] = true;
		return ( instance );
	}
	
	public static void Destroy ( GameObject objectToDestroy )
	{
		// Objects not spawned from a cache, or any call made while spawner is unset, are really
		// destroyed.
		if ( (spawner) && (spawner.activeCachedObjects.ContainsKey(objectToDestroy)) )
		{
			objectToDestroy.SetActiveRecursively(false);
			spawner.activeCachedObjects[objectToDestroy] = false;
		}
		else
			UnityEngine.Object.Destroy(objectToDestroy);
	}
}
