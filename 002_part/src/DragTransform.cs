using UnityEngine;
using System.Collections;

[System.Serializable]
public class DragTransform : MonoBehaviour
{
	public Color mouseOverColor = Color.blue;
	private Color originalColor;
	
	// Store the color
	public virtual void  Start (){
		// Reading sharedMaterial leaves the material unchanged, while writing through material
		// gives this renderer its own copy.
		originalColor = GetComponent<Renderer>().sharedMaterial.color;
	}
	
	// Change to the new color
	public virtual void  OnMouseEnter (){
		GetComponent<Renderer>().material.color = mouseOverColor;
	}
	
	// Reset to the original color
	public virtual void  OnMouseExit (){
		GetComponent<Renderer>().material.color = originalColor;
	}
	
	// Calculate difference between world position and mouse position
	// Move Object and lock Z-distance during drag
	public virtual IEnumerator  OnMouseDown (){
		// The z of the object's screen point is reused for every mouse sample, so the drag stays
		// at a fixed depth from the camera.
		Vector3 screenSpace = Camera.main.WorldToScreenPoint(transform.position);
		// The offset keeps the grab point under the cursor, so the object does not jump its centre
		// to the mouse.
		Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
		
		// The loop runs once per frame while the left button stays down and ends as soon as it is
		// released.
		while (Input.GetMouseButton (0)) {
			Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenSpace) + offset;
			transform.position = curPosition;
			yield return null;
		}
	}
}
