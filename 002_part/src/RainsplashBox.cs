/*
 * Sets up one splash box under a parent RainsplashManager: Start resets its local rotation, builds
 * bounds from the manager's area settings, assigns the manager's pre-generated mesh as a shared
 * mesh, and then disables the component. The visibility callbacks switch it on and off as its
 * renderer enters and leaves view. In the editor it draws the splash area as a wire cube.
 */
using System;
using UnityEngine;

[Serializable]
public class RainsplashBox : MonoBehaviour
{
	private MeshFilter mf;
	private Bounds bounds;
	private RainsplashManager manager;
	
	public RainsplashBox()
	{
	}
	
	public virtual void  Start()
	{
		transform.localRotation = UnityEngine.Quaternion.identity;
		manager = transform.parent.GetComponent<RainsplashManager>();
		// Centred at y 0; the height uses the larger of areaSize and areaHeight, so areaSize 10
		// and areaHeight 4 give a 10 by 10 by 10 box.
		bounds = new Bounds(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(manager.areaSize, Mathf.Max(manager.areaSize, manager.areaHeight), manager.areaSize));
		mf = GetComponent<MeshFilter>();
		mf.sharedMesh = manager.GetPreGennedMesh();
		enabled = false;
	}
	
	public virtual void  OnBecameVisible()
	{
		enabled = true;
	}
	
	public virtual void  OnBecameInvisible()
	{
		enabled = false;
	}
	
	public virtual void  OnDrawGizmos()
	{
		// Looked up again here because gizmos draw in the editor, where Start may not have run.
		if (transform.parent)
		{
			manager = transform.parent.GetComponent<RainsplashManager>();
			Gizmos.color = new Color(0.5f, 0.5f, 0.65f, 0.5f);
			if (manager)
			{
				Gizmos.DrawWireCube(transform.position + transform.up * manager.areaHeight * 0.5f, new Vector3(manager.areaSize, manager.areaHeight, manager.areaSize));
			}
		}
	}
}
