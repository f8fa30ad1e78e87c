/*
 * Serializable per-wheel record holding its collider, visual transform, steering limit, and drive
 * and handbrake flags.
 */
using UnityEngine;

[System.Serializable]
public class WheelData
{
    public float rotation;
    public WheelCollider coll;
    public Transform graphic;
    public float maxSteerAngle;
    
    public int lastSkidMark = -1;
    public bool powered;
    public bool handbraked;
    public Quaternion originalRotation;
}
