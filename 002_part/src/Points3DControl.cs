/*
 * Plays the points sound once on spawn, rises at 10 units per second along the main camera's up
 * axis, and destroys itself two seconds after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Points3DControl : MonoBehaviour
{
	public AudioClip pointssound;
	
	public Points3DControl()
	{
	}
	
	public virtual void  Start()
	{
		GetComponent<AudioSource>().PlayOneShot(pointssound);
		UnityEngine.Object.Destroy(gameObject, (float) 2);
	}
	
	public virtual void  Update()
	{
		transform.Translate(Vector3.up * Time.deltaTime * ((float) 10), Camera.main.transform);
	}
	
	public virtual void Main()
	{
	}
}
