/*
 * Component whose Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveTexturedFont : MonoBehaviour
{
	public SaveTexturedFont()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
