/*
 * Animates a GUI texture by stepping through frames every 0.05 seconds.
 */
using System;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuUnlockAllStates : MonoBehaviour
{
	public Texture2D[] frames;
	private float fireRate;
	private float nextFire;
	private int n;
	public GUITexture mytexture;

	public MenuUnlockAllStates()
	{
		this.fireRate = 0.05f;
	}

	public virtual void Start()
	{
		this.n = 0;
	}

	public virtual void Update()
	{
		if ( (!(Time.time <= this.nextFire)) )
		{
			this.nextFire = Time.time + this.fireRate;
			this.mytexture.texture = this.frames[this.n];
			this.n = ( (this.n + 1) );
			// Wraps after index 7, so eight frames loop every 0.4 seconds and frames needs at
			// least eight entries.
			if ( (this.n > 7) )
			{
				this.n = 0;
			}
		}
	}
}
