using UnityEngine;

[System.Serializable]
public class WheelDataMPEnemy
{
	public float rotation;
	public WheelCollider coll; // the actual wheel collider
	public Transform graphic; // reference to the hubcap, for which there will be a graphical component
	public float maxSteerAngle;
	public int lastSkidMark = -1; // the index we recorded for our last skid mark
	public bool powered; // whether or not this wheel receives power
	public bool handbraked; // if true then this wheel will be handbraked
	/// <summary>
	/// Rest rotation of the graphic; each step's spin and steer are multiplied onto it.
	/// </summary>
	public Quaternion originalRotation;
}
