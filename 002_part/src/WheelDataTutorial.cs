/*
 * Plain serializable record pairing each WheelCollider with its visual Transform, steering limit
 * and drive flags.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelDataTutorial
{
    public float rotation;

    public WheelCollider coll;

    public Transform graphic;

    public float maxSteerAngle;

    /// <summary>
    /// Starts at -1, before any skid mark index is stored.
    /// </summary>
    public int lastSkidMark = -1;

    public bool powered;

    public bool handbraked;

    public Quaternion originalRotation;
}
