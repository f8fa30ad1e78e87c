/*
 * Spins the object about its local up axis at 500 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class SirenPoleRotate : MonoBehaviour
{
	public SirenPoleRotate()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.up, (float)500 * Time.deltaTime);
	}
}
