/*
 * Bobs the menu car up and down in a 0.2-unit band at 0.25 units per second; Awake fixes the
 * band's centre 1.1 units below the start height, and StartPosition sets the limits after 1.5
 * seconds, until which Update leaves the car still.
 */
using System;
using System.Collections;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuCarControl : MonoBehaviour
{
	private bool forward;
	private float speed2;
	private float start;
	private float end;
	private bool havestartpos;
	private float originalpos;

	public MenuCarControl()
	{
		this.forward = true;
	}

	public virtual void Awake()
	{
		this.speed2 = 0.5f;
		this.originalpos = ( (transform.position.y - 1.1f) );
		StartCoroutine(StartPosition());
	}

	public virtual void Update()
	{
		var expected = true;
		if ( (this.havestartpos) )
		{
			if ( (this.forward == expected) )
			{
				if ( (!(transform.position.y <= this.end)) )
				{
					transform.Translate(Vector3.up * Time.deltaTime / 2 * this.speed2 * -1, Space.World);
				}
				else
				{
					this.forward = false;
				}
			}
			// Not an else, so a reversal set just above starts climbing in the same frame.
			if ( (!(this.forward)) )
			{
				if ( (!(transform.position.y >= this.start)) )
				{
					transform.Translate(Vector3.up * Time.deltaTime / 2 * this.speed2 * 1, Space.World);
				}
				else
				{
					this.forward = true;
				}
			}
		}
	}

	public virtual void NewPosition()
	{
		this.havestartpos = false;
		StartCoroutine(StartPosition());
	}

	public virtual IEnumerator StartPosition()
	{
		yield return new WaitForSeconds(1.5f);
		// E.g. a start height of 2.0 gives centre 0.9 and limits 1.0 and 0.8, so the car first
		// sinks all the way from 2.0 to 0.8.
		this.start = ( (this.originalpos + 0.1f) );
		this.end = ( (this.originalpos - 0.1f) );
		this.havestartpos = true;
	}
}
