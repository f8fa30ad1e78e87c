/*
 * Marks the object's position with a waypoint icon in the Scene view; the other methods are empty.
 */
using UnityEngine;

[System.Serializable]
public class AutoWayPoint : MonoBehaviour {

    public AutoWayPoint() {
    }

    public virtual void Start() {
	}

	public virtual void OnDrawGizmos() {
   		Gizmos.DrawIcon (transform.position, "WaypointHeading.tif");
   	}

   	public virtual void Main() {}
}
