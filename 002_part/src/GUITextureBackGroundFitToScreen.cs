	/*
	 * Stretches the assigned GUITexture once at Start to cover the whole screen, centred on its
	 * position.
	 */
	using UnityEngine;

	[System.Serializable]
	public class GUITextureBackGroundFitToScreen : MonoBehaviour {

		public GUITexture Myself ;

		public  void  Start (){
			Myself.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		}
	}
