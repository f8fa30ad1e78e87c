/*
 * Groups one wheel's collider, visual transform, steering, drive and skid state; [Serializable]
 * lets Unity serialize it as a field of a component.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelDataMP
{
    public float rotation;
    public WheelCollider coll;
    public Transform graphic;
    public float maxSteerAngle;
    public int lastSkidMark;
    public bool powered;
    public bool handbraked;
    public Quaternion originalRotation;

    public WheelDataMP()
    {
        lastSkidMark = -1;
    }
}
