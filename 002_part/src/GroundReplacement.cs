	/*
	 * Moves this ground segment forward along z once the Player-tagged object is more than 401.38
	 * units past it. This lets a few segments cover an endless track.
	 */
	using UnityEngine;

	[System.Serializable]
	public class GroundReplacement : MonoBehaviour {

		public Transform player; //http://unity3d.com/support/documentation/ScriptReference/Transform.html
		private Vector3 newpos;
		private GameObject myself;
		private float dis;

		// Use this for initialization
		public  void  Start (){
			myself = this.gameObject; //http://unity3d.com/support/documentation/ScriptReference/GameObject.html
			player = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform; //http://unity3d.com/support/documentation/Manual/Tags.html
			newpos = transform.position;
			// newpos holds where the segment will jump next.
			newpos.z += 742.76f;
		}
		
		// Update is called once per frame
		public  void  Update (){ //http://unity3d.com/support/documentation/ScriptReference/_MonoBehaviour.Update.html
			dis =  player.position.z - transform.position.z;

			if(dis > 401.38f){ //http://unity3d.com/support/documentation/ScriptReference/Transform-position.html
				//movement code ...
				Vector3 pos = transform.position;
				// Example: a segment at z 0 with the player at z 402 jumps to 742.76, and the next
				// target becomes 1485.52.
				pos.z = newpos.z;
				transform.position = pos;
				newpos = transform.position;
				newpos.z += 742.76f;	
			}
		}
	}
