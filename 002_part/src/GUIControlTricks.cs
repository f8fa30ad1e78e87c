	/*
	 * Fades the attached GUITexture's alpha between 0 and 0.5. Awake selects fade in without
	 * disabling the component, so the texture starts fading in as soon as it loads. FadeIn
	 * re-enables the component and fades it up again. FadeOut, started as a coroutine, fades it
	 * down and disables the component after one second.
	 */
	using UnityEngine;
	using System.Collections;

	[System.Serializable]
	public class GUIControlTricks : MonoBehaviour {
		private float fadeDuration= 0.5f;
		private float initialDelay = 2.0f;
		private float timeLeft=0.5f;
		private bool fadein;
		private float alpha;

		public  void  Awake (){
			timeLeft = fadeDuration;
			fadein = true;
		}

		public  void  Update (){

			bool Yes = true;
			if(fadein == Yes)
				fade( true );
			else
				fade( false ); 

		}

		public  void FadeIn (){
			enabled = true;
			fadein = true;
		}

		public  IEnumerator  FadeOut (){
			fadein  = false;
			yield return new WaitForSeconds (1.0f);
			enabled = false;
		}

		public  void  fade ( bool direction ){

			if (direction){
				if (GetComponent<GUITexture>().color.a < 0.5f) {
					timeLeft -= Time.deltaTime;
					alpha = ( timeLeft / fadeDuration );
					float newalpha = ( 0.5f - ( alpha / 2 ) );
					Color c = GetComponent<GUITexture>().color;
					c.a = newalpha;
					GetComponent<GUITexture>().color = c;
				}
				else{
					// The fade holds at 0.5, resetting timeLeft every frame, until FadeOut changes
					// direction.
					timeLeft = fadeDuration;
				}
			}
			else{
				if (GetComponent<GUITexture>().color.a > 0.0f) { //Texture.color.a > 0
					timeLeft -= Time.deltaTime;
					alpha = ( timeLeft / fadeDuration );
					float newalpha2 = ( 0.0f +  ( alpha / 2 ) );
					Color c = GetComponent<GUITexture>().color;
					c.a = newalpha2;
					GetComponent<GUITexture>().color = c;
				}
				else{
					timeLeft = fadeDuration;
					// Disabling at zero stops Update until FadeIn enables the component again.
					enabled = false;
				}
			}
		}
	}
