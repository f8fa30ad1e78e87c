/*
 * Passes shield hits on this collider to the linked marine's GotHitShield handler.
 */
using UnityEngine;

public class EnemyShieldDamage : MonoBehaviour
{
    public MarineShooterwithTwoKI MyMarine;

	// Use this for initialization
	void Start ()
	{
	
	}

    void GotHitShield(int val)
    {
        MyMarine.GotHitShield(val);
    }

}
