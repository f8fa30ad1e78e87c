using UnityEngine;

/// <summary>
/// Menu loop: moves this object 2822 ahead in +z each time the player gets more than 1411 past it.
/// </summary>
[System.Serializable]
public class GroundReplacementMenu : MonoBehaviour
{
	//pos of the front after being replaced on start ( which equals to the main ).
	private Vector3 newpos;
	//distance between the  first main and the player.
	private float dis;
	public GameObject player;
	// Use this for initialization
	public void Start ()
	{
		newpos = transform.position;
		newpos.z = newpos.z + 2822;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		dis = player.transform.position.z - transform.position.z;
		if (dis > 1411) {
			var pos = newpos.z ;
			transform.position = new Vector3 (transform.position.x, transform.position.y, pos);
			newpos = transform.position;
			newpos.z = newpos.z + 2822;
		}
	}
}
