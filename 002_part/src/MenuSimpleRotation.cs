/*
 * Spins the object at speed degrees per second about world up, forward or right for direction 0, 1
 * or 2, until Stop is called.
 */
using System;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuSimpleRotation : MonoBehaviour
{
	public int speed;
	public int direction;
	private bool stoprotation;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if ( (!(this.stoprotation)) )
		{
			// Any other direction value leaves the object still.
			if ( (this.direction == 0) )
			{
				transform.Rotate(Vector3.up, ((this.speed * Time.deltaTime)), Space.World);
			}
			else if ( (this.direction == 1) )
			{
				transform.Rotate(Vector3.forward, ((this.speed * Time.deltaTime)), Space.World);
			}
			else if ( (this.direction == 2) )
			{
				transform.Rotate(Vector3.right, ((this.speed * Time.deltaTime)), Space.World);
			}
		}
	}
	
	public virtual void Stop()
	{
		this.stoprotation = true;
	}
}
