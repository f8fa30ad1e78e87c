/*
 * Drives the menu car along world X at 40 units per second while spinning its four wheels, parks
 * it once X reaches 0, and after MoveOut drives it on to X 50 and destroys it.
 */
using System;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuCarMoveInOut : MonoBehaviour
{
	private Transform MyTransform;
	public AudioClip enginesound;
	public Transform wheel01;
	public Transform wheel02;
	public Transform wheel03;
	public Transform wheel04;
	private bool moveout;

	public virtual void Start()
	{
		this.MyTransform = transform;
		// Needs an AudioSource on this object; the engine sound plays once at start.
		GetComponent<AudioSource>().PlayOneShot(this.enginesound);
	}

	public virtual void Update()
	{
		// A car that starts at X 0 or beyond stays put until MoveOut is called.
		if ( ((!(this.MyTransform.position.x >= 0)) && (!this.moveout)) )
		{
			this.MyTransform.Translate(Vector3.right * Time.deltaTime * 40, Space.World);
			// Each wheel turns 800 degrees per second about world Z.
			this.wheel01.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
			this.wheel02.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
			this.wheel03.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
			this.wheel04.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
		}
		else if ( (this.moveout) )
		{
			if ( (!(this.MyTransform.position.x >= 50f)) )
			{
				this.MyTransform.Translate(Vector3.right * Time.deltaTime * 40, Space.World);
				this.wheel01.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
				this.wheel02.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
				this.wheel03.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
				this.wheel04.Rotate(Vector3.forward, ((-800 * Time.deltaTime)), Space.World);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	public virtual void MoveOut()
	{
		this.moveout = true;
	}
}
