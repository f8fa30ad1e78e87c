/*
 * Spins the menu bike 15 degrees per second about its own up axis and swaps the blue and red siren
 * lights every 0.7 seconds; ResetRotation restores the rotation captured in Start.
 */
using System;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuBikeRotate : MonoBehaviour
{
	public GameObject bluelight;
	public GameObject redlight;
	private float fireRate2;
	private float nextFire2;
	/// <summary>
	/// Names the light to show at the next swap, so the cycle starts with blue.
	/// </summary>
	private string sirencolor;
	private Quaternion myrot;

	public MenuBikeRotate()
	{
		this.fireRate2 = 0.7f;
		this.sirencolor = "Blue";
	}

	public virtual void Start()
	{
		this.myrot = transform.rotation;
	}

	public virtual void Update()
	{
		if ( (!(Time.time <= this.nextFire2)) )
		{
			this.nextFire2 = Time.time + this.fireRate2;
			if ( this.sirencolor == "Blue" )
			{
				this.bluelight.SetActive(true);
				this.redlight.SetActive(false);
				this.sirencolor = "Red";
			}
			else
			{
				this.bluelight.SetActive(false);
				this.redlight.SetActive(true);
				this.sirencolor = "Blue";
			}
		}
		transform.Rotate(Vector3.up, ((15 * Time.deltaTime)) );
	}
	
	public virtual void ResetRotation()
	{
		transform.rotation = this.myrot;
	}

}
