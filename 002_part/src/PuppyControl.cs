/*
 * Defines a component whose Start, Update and Main methods all do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class PuppyControl : MonoBehaviour
{
	public PuppyControl()
	{
	}
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
