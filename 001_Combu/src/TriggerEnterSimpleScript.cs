/*
 * When a Coin-tagged collider enters the trigger, passes 1 to the scene's
 * Stats.CoinCollectExternal and destroys the coin.
 */
using UnityEngine;


public class TriggerEnterSimpleScript : MonoBehaviour {
	
	
	public Stats myStats;
	
	void Awake(){
		myStats = FindObjectOfType<Stats>();
		
	}
	void OnTriggerEnter(Collider other) {
		
	
		if(other.gameObject.tag == "Coin")
		{
			myStats.CoinCollectExternal(1);
			Destroy(other.gameObject);
		}
		
		
	}
	
}
