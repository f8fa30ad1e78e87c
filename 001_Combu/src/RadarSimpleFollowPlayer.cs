/*
 * Each frame moves this object to the Player-tagged object's position; when isCamera is set, it
 * takes only the player's x and z plus a z offset and keeps its own height.
 */
using UnityEngine;

public class RadarSimpleFollowPlayer : MonoBehaviour {
	public GameObject Player;
	private Transform myTransform;
	private Transform playerPosition;
	public bool isCamera;
	bool GameModeTwo;
	
	void Start () {
			Player = GameObject.FindGameObjectWithTag("Player");
			playerPosition = Player.gameObject.transform;
			myTransform = this.gameObject.transform;
			GameModeTwo = false;
	}
	
	
	void Update () {
		if(!isCamera){
			myTransform.position = playerPosition.position;
		}
		else if(GameModeTwo){
			// In mode two the offset is 150 behind in z; otherwise it is 310 ahead.
			myTransform.position = new Vector3(playerPosition.position.x, myTransform.position.y, playerPosition.position.z - 150);
			
			
		}
		else
			myTransform.position = new Vector3(playerPosition.position.x, myTransform.position.y, playerPosition.position.z + 310);
			
		}
		
		/// <summary>
		/// Flips between the two camera offsets; Start always resets to the +310 mode.
		/// </summary>
		void ChangeGameMode(){
			if(GameModeTwo){
				GameModeTwo = false;
			}
			else
				GameModeTwo = true;
		}
	}
