/*
 * Bundles a window's rectangle, two alpha levels, visibility, wait time and speed for
 * serialization.
 */
using UnityEngine;

[System.Serializable]
public struct SDWindowInfo{
	public Rect rect;
	public float Alpha;
	public float UIAlpha;
	public bool Show;
	public float TimeToWait;
	public float Speed;
	
	/// <summary>
	/// Copies each argument into its field; the int wait time widens to float.
	/// </summary>
	public SDWindowInfo(Rect rect,float alpha, float uialpha, bool show, int TimeToWait, float speed){		
		this.rect = rect;
		this.Alpha = alpha;
		this.UIAlpha = uialpha;
		this.Show = show;
		this.TimeToWait = TimeToWait;
		this.Speed = speed;
	}
}
