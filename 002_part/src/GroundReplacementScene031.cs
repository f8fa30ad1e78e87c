using UnityEngine;

/// <summary>
/// Moves this object 2822 toward -z each time the player is more than 1411 past it the other way.
/// </summary>
[System.Serializable]
public class GroundReplacementScene031 : MonoBehaviour
{
	private Man player;
	//pos of the front of scene of begining body.
	private Vector3 newpos;
	//distance between the main and the player.
	private float dis;
	// Use this for initialization
	public void Start ()
	{
		// Needs a Man in the scene; the first one found is followed.
		player = (Man)Object.FindObjectOfType (typeof(Man));
		newpos = transform.position;
		newpos.z = newpos.z - 2822;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		dis = player.Target().z - transform.position.z;
		if (dis < -1411) {
			var pos = newpos.z ;
			transform.position = new Vector3 (transform.position.x, transform.position.y, pos);
			newpos = transform.position;
			newpos.z = newpos.z - 2822;

		}
	}
}
