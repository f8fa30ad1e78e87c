/*
 * On screens wider than 500 pixels, swaps textures on two sets of GUITextures and doubles each
 * inset's position and size; Awake and Correct run the same steps.
 */
using UnityEngine;

[System.Serializable]
public class iPhoneHiResDetectCorrect : MonoBehaviour
{
	public GUITexture[] DifGUItextures;
	public Texture2D[] Difframes;
	/// <summary>
	/// Shared index into Difframes, advanced once per DifGUItextures entry and never reset, so it
	/// carries over between calls.
	/// </summary>
	private int i;
	public GUITexture[] sameGUItextures;
	public Texture2D sameframe;
	
	public virtual void  Awake (){
		if(Screen.width>500){
			// Checking Difframes[0] gates the per-texture swap; for example, an inset of
			// (10,10,32,32) becomes (20,20,64,64).
			if(Difframes[0]){
				foreach(var x in DifGUItextures){
					x.texture = Difframes[i];
					i+=1;
					x.pixelInset = new Rect(x.pixelInset.x*2,x.pixelInset.y*2,x.pixelInset.width*2,x.pixelInset.height*2);
				}
			}
			if(sameframe){
				foreach(var x in sameGUItextures){
					x.texture = sameframe;
					x.pixelInset = new Rect(x.pixelInset.x*2,x.pixelInset.y*2,x.pixelInset.width*2,x.pixelInset.height*2);
				}
			}
		}
	}
	
	/// <summary>
	/// Repeats Awake's steps, so each call doubles the insets again; a 32-wide inset becomes 64,
	/// then 128.
	/// </summary>
	public virtual void  Correct (){
		if(Screen.width>500){
			if(Difframes[0]){
				foreach(var x in DifGUItextures){
					x.texture = Difframes[i];
					i+=1;
					x.pixelInset = new Rect(x.pixelInset.x*2,x.pixelInset.y*2,x.pixelInset.width*2,x.pixelInset.height*2);
				}
			}
			if(sameframe){
				foreach(var x in sameGUItextures){
					x.texture = sameframe;
					x.pixelInset = new Rect(x.pixelInset.x*2,x.pixelInset.y*2,x.pixelInset.width*2,x.pixelInset.height*2);
				}
			}
		}	
	}
}
