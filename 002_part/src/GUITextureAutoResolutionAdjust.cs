	using UnityEngine;

	[System.Serializable]
	public class GUITextureAutoResolutionAdjust : MonoBehaviour {

		/// <summary>
		/// 480 or 320 over the design value, so Screen.width / myx equals x * Screen.width / 480.
		/// </summary>
		private float myx;
		private float myy;
		private float myhieght;
		private float mywidth;

		// Use this for initialization
		public  void  Awake (){
			GUITexture[] GUITextures = FindObjectsOfType(typeof(GUITexture)) as GUITexture[];
			GUIText[] GUITexts = FindObjectsOfType(typeof(GUIText)) as GUIText[]; //just for guitext fontsize
				// Narrower screens keep the scene's font size.
				for(var i = 0; i< GUITexts.Length; i++)
				if(Screen.width>=2048)
					GUITexts[i].fontSize = 20;
				else if(Screen.width>=1024)
					GUITexts[i].fontSize = 16;

			for(var j = 0; j< GUITextures.Length; j++){
					if(GUITextures[j].pixelInset.width == GUITextures[j].pixelInset.height){ //cause when size is half of height and width, it's recognize it as square object
						// Square insets scale every side by width alone, so they stay square; at
						// width 960 an inset of 40 becomes 80.
						myx = 480 / GUITextures[j].pixelInset.x; //calculation for any resolution
						myy = 320 / GUITextures[j].pixelInset.y;
						mywidth = 480 / GUITextures[j].pixelInset.width;//straight forward calculation
						GUITextures[j].pixelInset = new Rect(Screen.width / myx , Screen.height / myy ,   Screen.width / mywidth,   Screen.width / mywidth);//http://unity3d.com/support/documentation/ScriptReference/GUITexture.html
					}else{
						// A zero offset divides to infinity and back to zero, so it stays zero.
						myx = 480 / GUITextures[j].pixelInset.x; //calculation for any resolution
						myy = 320 / GUITextures[j].pixelInset.y;
						mywidth = 480 / GUITextures[j].pixelInset.width;//calculation for any resolution
						myhieght = 320 / GUITextures[j].pixelInset.height; 
						GUITextures[j].pixelInset = new Rect(Screen.width / myx , Screen.height / myy ,   Screen.width / mywidth,   Screen.height / myhieght);//http://unity3d.com/support/documentation/ScriptReference/GUITexture.html
					}
				}
		}


		public void  playerAuthenticated (){
			print("Player Authenticated!");//if need
		}
	}
