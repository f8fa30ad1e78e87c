using UnityEngine;

/// <summary>
/// Per-wheel record with the same fields as WheelDataMPEnemy, serializable so it shows in the
/// Inspector.
/// </summary>
[System.Serializable]
public class WheelData08 {

	public float rotation; // info about wheel spin
	public WheelCollider coll; // the actual wheel collider
	public Transform graphic; // reference to the hubcap, for which there will be a graphical component
	public float maxSteerAngle; // max angle the wheels can turn, note this is just a graphical angle
	public int lastSkidMark = -1; // the index we recorded for our last skid mark
	public bool powered; // whether or not this wheel receives power
	public bool handbraked; // if true then this wheel will be handbraked
	public Quaternion originalRotation;

}
