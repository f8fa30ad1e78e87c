/*
 * Draws a Reset button that reloads the current scene when clicked.
 */
using UnityEngine;

[System.Serializable]
public class GUIControls : MonoBehaviour
{
	private Rect buttonRect = new Rect(10, 10, 75, 25);
	
	public virtual void  OnGUI (){
		if(GUI.Button(buttonRect, "Reset")){
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
