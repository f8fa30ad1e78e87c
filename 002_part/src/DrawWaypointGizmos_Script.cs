/*
 * In the editor, draws a sphere of radius 1 at this object's position and at every child
 * transform's position.
 */
using UnityEngine;



[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour {
	public virtual void OnDrawGizmos () {
		var transforms = gameObject.GetComponentsInChildren(typeof(Transform));
		
		foreach (Transform t in transforms)
			Gizmos.DrawSphere(t.position, 1);
	}
    public void Main () {}
}
