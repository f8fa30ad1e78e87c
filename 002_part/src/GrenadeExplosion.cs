	/*
	 * A grenade that damages objects tagged DeathCollider or Enemy by sending messages to the
	 * Player-tagged object. A direct collision with either tag spawns explosion particles and
	 * destroys the grenade at once, which also ends the pending Explode coroutine. Otherwise
	 * Explode waits three seconds, plays the sound and messages every tagged collider within
	 * explosionRadius. Start also schedules destruction after eight seconds.
	 */
	using UnityEngine;
	using System.Collections;

	[System.Serializable]
	public class GrenadeExplosion : MonoBehaviour {

		public AudioClip explode; //http://unity3d.com/support/documentation/ScriptReference/AudioClip.html
		private float explosionRadius = 20.0f;
		private GameObject Player;
		public GameObject explosionparticles; //http://unity3d.com/support/documentation/Components/class-ParticleSystem.html

		public  void  Start (){ //http://unity3d.com/support/documentation/ScriptReference/GameObject.html
			// Player is looked up once here; every later SendMessage goes to this object.
			Player = GameObject.FindWithTag("Player"); // not send messege from here
			StartCoroutine(Explode());
			Destroy(gameObject,8);
		}


		public void OnCollisionEnter (Collision collision){ 
			//called when any other collider hit // http://unity3d.com/support/documentation/ScriptReference/Collision-collider.html

			if(collision.collider.gameObject.tag=="DeathCollider"){
			Player.SendMessage("GrenadeExplodedObsticleDamage", collision.collider.gameObject);
			Instantiate(explosionparticles,transform.position,transform.rotation);
			Destroy(gameObject);
			}
			if(collision.collider.gameObject.tag=="Enemy"){
				Player.SendMessage("GrenadeExplodedEnemyDamage", collision.collider.gameObject);
				Instantiate(explosionparticles,transform.position,transform.rotation);
				Destroy(gameObject);
			}
			
		}

		public IEnumerator Explode(){ 
			yield return new WaitForSeconds(3);
			// PlayClipAtPoint plays the clip on a temporary source, so it keeps playing after the
			// grenade is destroyed below.
			AudioSource.PlayClipAtPoint(explode, transform.position, GetComponent<AudioSource>().volume);

			Vector3 explosionPosition = transform.position;
			Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
			//http://unity3d.com/support/documentation/ScriptReference/Physics.OverlapSphere.html

			foreach (Collider hit in colliders) {
				// Skips colliders that were destroyed after the overlap query returned them.
				if (!hit) {
					continue;
				}
				if(hit.GetComponent<Collider>().gameObject.tag=="DeathCollider"){
				Player.SendMessage("GrenadeExplodedObsticleDamage", hit.GetComponent<Collider>().gameObject);
					// One particle effect is spawned per matching collider, always at the
					// grenade's position rather than at the hit object.
					Instantiate(explosionparticles,transform.position,transform.rotation);
				}
				if(hit.GetComponent<Collider>().gameObject.tag=="Enemy"){
					Player.SendMessage("GrenadeExplodedEnemyDamage", hit.GetComponent<Collider>().gameObject);
					Instantiate(explosionparticles,transform.position,transform.rotation);
				}
			}

			Destroy(gameObject);
		}
	}
