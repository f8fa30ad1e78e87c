/*
 * Holds two UI labels for position and laps; Start and Update do nothing.
 */
using UnityEngine;

public class RaceControl : MonoBehaviour {
	public UILabel PlayerPosition;
	public UILabel PlayerLaps;
	
	void Start () {
	}
	
	void Update () {
		
	}
}
