/*
 * Plays this object's audio source whenever another collider enters its trigger, and ignores
 * contact with the assigned player collider.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerFootSoundControl : MonoBehaviour
{
	public Collider playercollider;
	
	public PlayerFootSoundControl()
	{
	}
	
	public virtual void  Start()
	{
		Physics.IgnoreCollision(playercollider, GetComponent<Collider>());
	}
	
	public virtual void  OnTriggerEnter(  Collider other)
	{
		GetComponent<AudioSource>().Play();
	}
	
	public virtual void Main()
	{
	}
}
