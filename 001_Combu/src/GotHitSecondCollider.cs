/*
 * Relays GotHit damage from this extra collider to the main object by SendMessage.
 */
using UnityEngine;

public class GotHitSecondCollider : MonoBehaviour
{

    public GameObject MyMainCollider;

	// Use this for initialization
	void Start () 
    {
	
	}
	
    void GotHit (int val)
	{
		MyMainCollider.SendMessage("GotHit", val);
	}
}
