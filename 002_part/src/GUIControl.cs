	/*
	 * Fades the attached GUITexture's alpha up to 0.5 or down to 0 over fadeDuration seconds while
	 * the component is enabled. Awake disables it, so nothing happens until FadeIn enables it and
	 * selects the rising direction. FadeOut must be run as a coroutine: it selects the falling
	 * direction and disables the component after one second. Both directions share timeLeft, which
	 * resets whenever a limit is reached.
	 */
	using UnityEngine;
	using System.Collections;

	[System.Serializable]
	public class GUIControl : MonoBehaviour {
		private float fadeDuration= 0.5f;
		private float initialDelay = 2.0f;
		private float timeLeft=0.5f;
		private bool fadein;
		private float alpha;

		public  void  Awake (){
			timeLeft = fadeDuration;
			enabled = false;
		}

		public  void  Update (){

			bool Yes = true;
			if(fadein == Yes)
				fade( true );
			else
				fade( false ); 
		
		}

		public  void FadeIn (){
			fadein = true;
			enabled = true;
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
					// timeLeft 0.5 and deltaTime 0.1 give timeLeft 0.4, alpha 0.8 and newalpha
					// 0.1, so the value climbs toward 0.5 as timeLeft runs out.
					float newalpha = ( 0.5f - ( alpha / 2 ) );
					Color c = GetComponent<GUITexture>().color;
					c.a = newalpha;
					GetComponent<GUITexture>().color = c;
				}
				else{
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
					// Reaching zero alpha turns the component off, so Update stops running.
					enabled = false;
				}
			}
		}
	}
