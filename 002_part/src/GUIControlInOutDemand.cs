	/*
	 * Pulses the attached GUITexture's alpha between 0 and 0.5 in the same way as a looping fade,
	 * but only after FadeIn sets startoperation. Until then Update does nothing. Nothing in this
	 * class clears startoperation, so once started the pulse repeats for as long as the component
	 * is enabled.
	 */
	using UnityEngine;

	/* Animation Script */
	[System.Serializable]
	public class GUIControlInOutDemand : MonoBehaviour {
		private float fadeDuration= 0.5f;
		private float initialDelay = 2.0f;
		private float timeLeft=0.5f;
		private bool fadein;
		private bool startoperation;
		private float alpha;

		public  void  Awake (){
			timeLeft = fadeDuration;
			fadein = true;
		}

		public  void  Update (){

			bool Yes = true;
			// This guards the whole if/else below, so no alpha or timeLeft changes happen before
			// FadeIn.
			if(startoperation)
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

		public void FadeIn ()
		{
			// Awake already set fadein, so the first pass fades up.
			startoperation = true;
		}
	}
