/*
 * On screens over 1000 pixels wide, Awake sets this object's local Z scale to 3; otherwise the
 * scale is left unchanged.
 */
using System;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuBackControl : MonoBehaviour
{
	public virtual void Awake()
	{
		if ( Screen.width > 1000 )
		{
			float scaleZ = 3f;
			Vector3 scale = transform.localScale;
			scale.z = scaleZ;
			transform.localScale = scale;
		}
	}
}
