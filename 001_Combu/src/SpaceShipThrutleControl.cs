/*
 * Runs the spaceship takeoff sequence. On Awake it sends Deactivate to every enemy generator, and
 * each frame it gives every thruster material a random alpha to make it flicker. 3.8 seconds after
 * Start, it switches the audio source to the takeoff clip.
 */
using UnityEngine;
using System.Collections;

public class SpaceShipThrutleControl : MonoBehaviour {

	public MeshRenderer[] ThrutleMaterials;

	public AudioClip TakeOffSound;

	public AudioSource MyAudio;

	public GameObject[] EnemyGenerators;

	void Awake() {

		for(int i=0; i < EnemyGenerators.Length; i++){
			EnemyGenerators[i].SendMessage ("Deactivate");
		}
	}

	// Use this for initialization
	void Start () {

		StartCoroutine (TakeOff ());

	}
	
	// Update is called once per frame
	void Update () {
		
		for(int i=0; i < ThrutleMaterials.Length; i++){
			Color col = ThrutleMaterials[i].material.color;	
			col.a = Random.Range(0.1f, 1.0f);
			
			ThrutleMaterials[i].material.color = col;
		}
	}

	IEnumerator TakeOff () {

		yield return new WaitForSeconds( 3.8f);

		MyAudio.Stop ();

		MyAudio.clip = TakeOffSound;
		MyAudio.Play ();
	
	}

}
