/*
 * Turns the truck 15 degrees per second about its own up axis; ResetRotation returns it to its
 * rotation at Start.
 */
using System;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuTruckRotate : MonoBehaviour
{
	private Quaternion myrot;

	public virtual void Start()
	{
		this.myrot = transform.rotation;
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.up, ((15 * Time.deltaTime)) );
	}
	
	public virtual void ResetRotation()
	{
		transform.rotation = this.myrot;
	}
}
