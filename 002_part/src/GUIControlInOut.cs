	/*
	 * Pulses the attached GUITexture's alpha between 0 and 0.5 without stopping, starting with a
	 * fade in set by Awake. When either limit is reached, fade resets timeLeft and flips fadein,
	 * so the next Update runs the other direction.
	 */
	using UnityEngine;

	/* Animation Script */
	[System.Serializable]
	public class GUIControlInOut : MonoBehaviour {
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


		public void  fade ( bool direction ){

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
					timeLeft = fadeDuration;
					fadein = false;
				}
			}
			else{
				if (GetComponent<GUITexture>().color.a > 0.0f) { //Texture.color.a > 0
					timeLeft -= Time.deltaTime;
					alpha = ( timeLeft / fadeDuration );
					// alpha/2 falls from 0.5 toward 0 as timeLeft counts down, which mirrors the
					// fade-in curve.
					float newalpha2 = ( 0.0f +  ( alpha / 2 ) );
					Color c = GetComponent<GUITexture>().color;
					c.a = newalpha2;
					GetComponent<GUITexture>().color = c;
				}
				else{
					timeLeft = fadeDuration;
					fadein = true;
				}
			}
		}
	}
