/*
 * Turns the object 50 degrees per second about its own X axis.
 */
using System;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuHeliRotate : MonoBehaviour
{
	public virtual void Update()
	{
		transform.Rotate(Vector3.right, ((50 * Time.deltaTime)) );
	}
}
