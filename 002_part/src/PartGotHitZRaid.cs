/*
 * Forwards a hit on this part to MyParent as GotHit with this part's HitPoints.
 */
using UnityEngine;

[System.Serializable]
public class PartGotHitZRaid : MonoBehaviour
{
    public GameObject MyParent;
    public int HitPoints;

    public void Start ()
    {}
    public void GotHit()
    {
        MyParent.gameObject.SendMessage("GotHit", HitPoints);
    }
}
