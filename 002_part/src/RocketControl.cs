/*
 * Launches the rocket forward at 400 units per second and destroys it after ten seconds. On its
 * first collision it spawns an explosion at the first contact point, aligned with the surface
 * normal, and removes the rocket 0.3 seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class RocketControl : MonoBehaviour
{
	public Transform explosionPrefab;
	private GameObject target;
	private bool targetsat;
	private bool hitsomething;
	
	public RocketControl()
	{
	}
	
	public virtual void  Start()
	{
		GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * ((float) 400));
		UnityEngine.Object.Destroy(gameObject, (float) 10);
	}
	
	public virtual void  OnCollisionEnter(  Collision collision)
	{
		// The flag stops further contacts during that delay from spawning more explosions.
		if (!hitsomething)
		{
			hitsomething = true;
			ContactPoint contact = collision.contacts[0];
			UnityEngine.Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			UnityEngine.Object.Instantiate(explosionPrefab, pos, rot);
			UnityEngine.Object.Destroy(gameObject, 0.300000011920929f);
		}
	}
	
	public virtual void Main()
	{
	}
}
