/*
 * Scrolls the main texture vertically over time; with factor 10 the offset advances one full tile
 * every 10 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollngFloor : MonoBehaviour
{
	public int factor;

	public ScrollngFloor()
	{
	}

	public virtual void Update()
	{
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2((float)0, Time.time / (float)factor));
	}
}
