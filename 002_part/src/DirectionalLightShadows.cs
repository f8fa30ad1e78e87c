// used to disable shadows on lower resampled devices
// because of smaller buffers and performance
using UnityEngine;



[System.Serializable]
public class DirectionalLightShadows : MonoBehaviour {
	
	
	// Use this for initialization
	public virtual void Awake () {
		// Shadows are turned off only for these exact screen widths. Any other width keeps the
		// light's own setting.
		if ((Screen.width == 480 || (Screen.width == 1024 || (Screen.width == 320 || (Screen.width == 768 || (Screen.width == 960 || Screen.width == 640)))))) {
			GetComponent<Light>().shadows = LightShadows.None;
		}
	}
	
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
    public void Main () {}
}
