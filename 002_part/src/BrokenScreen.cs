/*
 * Every instance shares one copy of the first instance's material, and that copy's texture x
 * offset moves by a random 1 to 2 each time any instance is about to render.
 */
using UnityEngine;

[System.Serializable]
public class BrokenScreen : MonoBehaviour {
	[System.NonSerialized]
	static public Material brokenMaterial;
	
	public virtual void Start () {
		if ((brokenMaterial == null)) {
			brokenMaterial = new Material(GetComponent<Renderer>().sharedMaterial);
		}
		GetComponent<Renderer>().material = brokenMaterial;
	}
	public virtual void OnWillRenderObject () {
		Vector2 offset = brokenMaterial.mainTextureOffset;
		offset.x += Random.Range(1.0f, 2.0f);
		brokenMaterial.mainTextureOffset = offset;
	}
    public void Main () {}
}
