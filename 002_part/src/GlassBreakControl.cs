	/*
	 * On the first BreakGlass call, fires every particle emitter and plays the break sound. It
	 * then adds 75 to Car.Cash, spawns a copy of the points text showing "$75", and destroys the
	 * glass three seconds later.
	 */
	using UnityEngine;

	[System.Serializable]
	public class GlassBreakControl : MonoBehaviour {

		public ParticleEmitter[] Emitter; //http://unity3d.com/support/documentation/Manual/Particle%20Systems.html
		public AudioClip glassbreak; //http://unity3d.com/support/documentation/ScriptReference/AudioClip.html
		private bool broken;
		public TextMesh points3d;

		public  void  BreakGlass (){ //http://unity3d.com/support/documentation/ScriptReference/_MonoBehaviour.html
			// The broken flag makes repeat calls do nothing, so cash is paid only once.
			if (broken == false){
				broken = true;
				for (var i = 0; i < Emitter.Length; i++)
				Emitter[i].Emit();
				GetComponent<AudioSource>().PlayOneShot(glassbreak);

				points3d.text = "$" + 75;
				Car.Cash += 75;

				Instantiate(points3d,transform.position,points3d.transform.rotation);
				Destroy(gameObject,3);
			}
		}
	}
